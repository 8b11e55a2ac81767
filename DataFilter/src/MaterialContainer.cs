/*
 * Pairs a color, stored as a boxed ValueType, with an optional texture. A null color becomes
 * System.Drawing.Color.White, so Color is never null, while Texture may be.
 */
using System;

namespace DataFilter
{
    public class MaterialContainer
    {
        private ValueType mpColor;
        private TextureContainer mpTextureContainer;

        public MaterialContainer(ValueType color, TextureContainer texture)
        {
            if (null == color)
            {
                mpColor = System.Drawing.Color.White;
            }
            else
            {
                mpColor = color;
            }
            mpTextureContainer = texture;
        }

        public ValueType Color
        {
            get { return mpColor; }
        }

        public TextureContainer Texture
        {
            get { return mpTextureContainer; }
        }
    }
}

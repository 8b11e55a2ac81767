/*
 * Base class for operations that rebuild a face. CreateFace returns a new Face with fresh geometry
 * that keeps the source's color, texture source and billboard settings, or null when the source
 * face is null.
 */
using System.Collections.Generic;

namespace DataFilter
{
    public abstract class FaceOperator
    {
        public FaceOperator()
        {
        }

        protected Face CreateFace(Face face, List<Vertex> vertices, List<List<Vertex>> holes, List<TextureCoordinate> textureCoordinates)
        {
            if (null == face)
            {
                return null;
            }
            MaterialContainer pMaterial = null;
            TextureContainer pTextureContainer = null;
            if (null != face.Material)
            {
                if (null != face.Material.Texture)
                {
                    // Only the coordinates are replaced; the file name and stream dictionary come
                    // from the source texture. Without a source texture, just the color is carried
                    // over.
                    pTextureContainer = new TextureContainer(textureCoordinates, face.Material.Texture.FileName, face.Material.Texture.Streams);
                }
                pMaterial = new MaterialContainer(face.Material.Color, pTextureContainer);
            }
            return new Face(vertices, holes, pMaterial, face.IsBillboard, face.BillboardOrigin);
        }
    }
}

/*
 * Holds texture coordinates, an image file name and a dictionary of named streams. A null
 * coordinate list becomes an empty one and a null file name becomes an empty string, but a null
 * stream dictionary is kept as null. The list and dictionary are stored by reference, so textures
 * built by FaceOperator.CreateFace share the source texture's streams.
 */
using System.Collections.Generic;
using System.IO;

namespace DataFilter
{
    public class TextureContainer
    {
        private List<TextureCoordinate> mUvCoordinates;
        private string mpFileName;
        private Dictionary<string, Stream> mpStreams;

        public TextureContainer(List<TextureCoordinate> uvCoordinates, string fileName, Dictionary<string, Stream> streams)
        {
            if (null == uvCoordinates)
            {
                mUvCoordinates = new List<TextureCoordinate>();
            }
            else
            {
                mUvCoordinates = uvCoordinates;
            }
            if (null == fileName)
            {
                mpFileName = "";
            }
            else
            {
                mpFileName = fileName;
            }
            mpStreams = streams;
        }

        public List<TextureCoordinate> UvCoordinates
        {
            get { return mUvCoordinates; }
        }

        public string FileName
        {
            get { return mpFileName; }
        }

        public Dictionary<string, Stream> Streams
        {
            get { return mpStreams; }
        }
    }

}

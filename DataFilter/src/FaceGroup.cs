/*
 * Names a set of faces plus child groups keyed by string, so groups can nest into a tree, and
 * records whether the group is visible. The constructor stores every argument as given with no
 * null replacement, so Name, Faces and FaceGroups may be null; DividedFaceGroups, for one, can
 * pass a null face list.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DataFilter
{
    public class FaceGroup
    {
        private string mName;
        private List<Face> mpFaces;
        private Dictionary<string, FaceGroup> mpFaceGroups;
        private bool mVisible;

        public FaceGroup(string groupName, List<Face> faces, Dictionary<string, FaceGroup> faceGroups, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            mName = groupName;
            mpFaces = faces;
            mpFaceGroups = faceGroups;
            mVisible = visible;
        }

        public string Name
        {
            get { return mName; }
        }

        public List<Face> Faces
        {
            get { return mpFaces; }
        }

        public Dictionary<string, FaceGroup> FaceGroups
        {
            get { return mpFaceGroups; }
        }

        public bool IsVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mVisible; }
        }
    }
}

/*
 * Holds up to two FaceGroup objects, upper and lower, that share one name, and builds each one
 * only when its side has content. Both sides run the same test independently, so Upper, Lower,
 * both or neither may end up null, and callers must check before use.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DataFilter
{
    public class DividedFaceGroups
    {
        private FaceGroup mpUpper;
        private FaceGroup mpLower;

        /// <summary>
        /// Nothing is built when groupName is null, whatever content is supplied. The arguments go
        /// to FaceGroup unchanged, so a built group can still carry a null face list or a null
        /// dictionary.
        /// </summary>
        public DividedFaceGroups(string groupName, List<Face> upperFaces, List<Face> lowerFaces, Dictionary<string, FaceGroup> upperFaceGroups, Dictionary<string, FaceGroup> lowerFaceGroups, [MarshalAs(UnmanagedType.U1)]bool visible)
        {
            mpUpper = null;
            mpLower = null;
            if (null != groupName)
            {
                // A side qualifies when its face list has at least one entry, or when its
                // dictionary is non-null with at least one entry. Example: an empty list with a
                // null dictionary leaves mpUpper null, while a null list with one sub-group builds
                // it.
                if (null == upperFaces)
                {
                    if (null != upperFaceGroups && upperFaceGroups.Count > 0)
                    {
                        mpUpper = new FaceGroup(groupName, upperFaces, upperFaceGroups, visible);
                    }
                }
                else
                {
                    if (upperFaces.Count > 0)
                    {
                        mpUpper = new FaceGroup(groupName, upperFaces, upperFaceGroups, visible);
                    }
                    else if (null != upperFaceGroups)
                    {
                        if (upperFaceGroups.Count > 0)
                        {
                            mpUpper = new FaceGroup(groupName, upperFaces, upperFaceGroups, visible);
                        }
                    }
                }

                // Same test as the upper side, applied to the lower arguments.
                if (null == lowerFaces)
                {
                    if (null != lowerFaceGroups && lowerFaceGroups.Count > 0)
                    {
                        mpLower = new FaceGroup(groupName, lowerFaces, lowerFaceGroups, visible);
                    }
                }
                else
                {
                    if (lowerFaces.Count > 0)
                    {
                        mpLower = new FaceGroup(groupName, lowerFaces, lowerFaceGroups, visible);
                    }
                    else if (null != lowerFaceGroups)
                    {
                        if (lowerFaceGroups.Count > 0)
                        {
                            mpLower = new FaceGroup(groupName, lowerFaces, lowerFaceGroups, visible);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null when the constructor found no upper content.
        /// </summary>
        public FaceGroup Upper
        {
            get { return mpUpper; }
        }

        public FaceGroup Lower
        {
            get { return mpLower; }
        }
    }
}

/*
 * Stores one polygon: its outer vertices, hole outlines, a material and billboard settings. The
 * constructor replaces each null argument with a default, so Vertices, Holes, Material and
 * BillboardOrigin are never null. Lists are kept by reference rather than copied, so in-place
 * edits such as those made by FaceUtility.FlattenFace show through to every holder.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DataFilter
{
    public class Face
    {
        private List<Vertex> mpVertices;
        private List<List<Vertex>> mpHoles;
        private MaterialContainer mpMaterial;
        private bool mIsBillboard;
        private Vector mpBillboardOrigin;

        public Face(List<Vertex> vertices, List<List<Vertex>> holes, MaterialContainer material, [MarshalAs(UnmanagedType.U1)] bool isBillboard, Vector billboardOrigin)
        {
            if (null == vertices)
            {
                mpVertices = new List<Vertex>();
            }
            else
            {
                mpVertices = vertices;
            }
            if (null == holes)
            {
                mpHoles = new List<List<Vertex>>();
            }
            else
            {
                mpHoles = holes;
            }
            if (null == material)
            {
             	// This material is built from a null color and a null texture; MaterialContainer
             	// turns the null color into white and leaves the texture empty.
             	mpMaterial = new MaterialContainer(null, null);   
            }
            else
            {
                mpMaterial = material;
            }
            if (null == billboardOrigin)
            {
                mpBillboardOrigin = new Vector(0.0, 0.0, 0.0);
            }
            else
            {
                mpBillboardOrigin = billboardOrigin;
            }
            
            mIsBillboard = isBillboard;
        }

        public List<Vertex> Vertices
        {
            get { return mpVertices; }
        }

        public List<List<Vertex>> Holes
        {
            get { return mpHoles; }
        }

        public MaterialContainer Material
        {
            get { return mpMaterial; }
        }

        /// <summary>
        /// MarshalAs U1 makes the flag cross to unmanaged code as a one-byte boolean, matching the
        /// constructor parameter.
        /// </summary>
        public bool IsBillboard
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mIsBillboard; }
        }

        public Vector BillboardOrigin
        {
            get
            {
                return mpBillboardOrigin;
            }
        }
    }
}

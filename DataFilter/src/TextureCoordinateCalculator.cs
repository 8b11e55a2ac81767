/*
 * Computes texture coordinates for face vertices by fitting an affine map through three vertices
 * whose coordinates are known and applying it to other points. GenerateTransformationMatrix must
 * succeed before GetTextureCoordinate returns anything but null. The map lives in the instance
 * fields, and each later success replaces it. SetTextureCoordinatesForAllVertices runs this search
 * on one face and fills in that face's missing coordinates.
 */
using System;
using System.Collections.Generic;

namespace DataFilter
{
    /// <summary>
    /// テクスチャ座標計算クラス
    /// </summary>
    public partial class TextureCoordinateCalculator
    {
        /// <summary>
        /// Null until a map has been built; GetTextureCoordinate treats it as the sign that a map
        /// exists.
        /// </summary>
        private Vertex mpOrigin; // 原点

        // 射影ベクトル
        private double[,] mDAi;
        /// <summary>
        /// Its columns are the texture offsets of vertices 1 and 2 from vertex 0.
        /// </summary>
        private double[,] mB;
        /// <summary>
        /// mB times mDAi, which maps a 3D offset from the origin straight to a texture offset.
        /// </summary>
        private double[,] mBDAi;
        /// <summary>
        /// Texture coordinate of the origin vertex.
        /// </summary>
        private double[] mC;

        /// <summary>
        /// All arrays start at zero, but no map exists until mpOrigin is set.
        /// </summary>
        public TextureCoordinateCalculator()
        {
            this.mDAi = new double[2, 3];
            this.mB = new double[2, 2];
            this.mBDAi = new double[2, 3];
            this.mC = new double[2];
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    mDAi[i, j] = 0;
                    mBDAi[i, j] = 0;
                }
                for (int j = 0; j < 2; j++)
                {
                    mB[i, j] = 0;
                }
                mC[i] = 0;
            }
        }

        /// <summary>
        /// Builds the affine map from space to texture from three vertices and their texture
        /// coordinates: p = origin + a*e1 + b*e2 gives uv = C + B*(a, b). False when a vertex or
        /// coordinate is missing or the three vertices lie on one line.
        /// </summary>
        public bool GenerateTransformationMatrix(List<Vertex> vertices, List<TextureCoordinate> uvCoords)
        {
            if (null == vertices || null == uvCoords || vertices.Count < 3 || uvCoords.Count < 3)
            {
                return false;
            }
            for (int i = 0; i < 3; i++)
            {
                if (null == vertices[i] || null == uvCoords[i])
                {
                    return false;
                }
            }
            double[] e1 = { vertices[1].X - vertices[0].X, vertices[1].Y - vertices[0].Y, vertices[1].Z - vertices[0].Z };
            double[] e2 = { vertices[2].X - vertices[0].X, vertices[2].Y - vertices[0].Y, vertices[2].Z - vertices[0].Z };
            double a11 = e1[0] * e1[0] + e1[1] * e1[1] + e1[2] * e1[2];
            double a12 = e1[0] * e2[0] + e1[1] * e2[1] + e1[2] * e2[2];
            double a22 = e2[0] * e2[0] + e2[1] * e2[1] + e2[2] * e2[2];
            double det = a11 * a22 - a12 * a12;
            // det / (a11·a22) is sin² of the angle between e1 and e2, so this check rejects nearly
            // collinear triples and zero-length edges at any scale.
            if (det <= 1e-12 * a11 * a22)
            {
                return false;
            }
            // DAi = A^-1 * [e1; e2]: the rows give a and b of a point from its offset to the origin.
            for (int j = 0; j < 3; j++)
            {
                mDAi[0, j] = (a22 * e1[j] - a12 * e2[j]) / det;
                mDAi[1, j] = (a11 * e2[j] - a12 * e1[j]) / det;
            }
            mB[0, 0] = uvCoords[1].U - uvCoords[0].U;
            mB[0, 1] = uvCoords[2].U - uvCoords[0].U;
            mB[1, 0] = uvCoords[1].V - uvCoords[0].V;
            mB[1, 1] = uvCoords[2].V - uvCoords[0].V;
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    mBDAi[i, j] = mB[i, 0] * mDAi[0, j] + mB[i, 1] * mDAi[1, j];
                }
            }
            // Example: vertices (0,0,0), (1,0,0), (0,1,0) with coordinates (0,0), (1,0), (0,1)
            // give a11 = a22 = 1, a12 = 0 and det = 1, and mDAi and mB reduce to the identity, so
            // vertex (0.5,0.25,0) maps to (0.5,0.25).
            mC[0] = uvCoords[0].U;
            mC[1] = uvCoords[0].V;
            mpOrigin = vertices[0];
            return true;
        }

        /// <summary>
        /// The texture coordinate of a vertex through the map built last; null before any map was
        /// built or for a null vertex.
        /// </summary>
        public TextureCoordinate GetTextureCoordinate(Vertex vertex)
        {
            if (null == mpOrigin || null == vertex)
            {
                return null;
            }
            // A point off the plane of the three vertices gets the coordinate of its projection
            // onto that plane, because mDAi uses only the in-plane part of the offset.
            double[] d = { vertex.X - mpOrigin.X, vertex.Y - mpOrigin.Y, vertex.Z - mpOrigin.Z };
            return new TextureCoordinate(mC[0] + mBDAi[0, 0] * d[0] + mBDAi[0, 1] * d[1] + mBDAi[0, 2] * d[2],
                                         mC[1] + mBDAi[1, 0] * d[0] + mBDAi[1, 1] * d[1] + mBDAi[1, 2] * d[2]);
        }

        /// <summary>
        /// Changes the face's texture coordinate list in place and returns the same face; if any
        /// part it needs is missing, the face comes back unchanged.
        /// </summary>
        public static Face SetTextureCoordinatesForAllVertices(Face face)
        {
            if (null == face){return face;}
            if (null == face.Vertices) { return face; }
            if (face.Vertices.Count <= 0) { return face; }
            if (null == face.Material) { return face; }
            if (null == face.Material.Texture) { return face; }
            if (null == face.Material.Texture.UvCoordinates) { return face; }

            int num = 0;
            // 頂点数とテクスチャ座標の数が異なる場合は小さい方にあわせる
            if (face.Material.Texture.UvCoordinates.Count < face.Vertices.Count)
            {
                num = face.Material.Texture.UvCoordinates.Count;
            }
            else
            {
                num = face.Vertices.Count;
            }

            TextureCoordinateCalculator calculator = new TextureCoordinateCalculator();
            List<Vertex> vertices = new List<Vertex>();
            List<TextureCoordinate> uvCoords = new List<TextureCoordinate>();

            // The optIndex values stay 0 when no triple spans a proper triangle. The calculator
            // then has no map, every GetTextureCoordinate call below returns null, and vertices
            // past the end of the coordinate list get null entries appended.
            int optIndex0 = 0;
            int optIndex1 = 0;
            int optIndex2 = 0;
            for (int i = 0; i < num; i++)
            {
                // 3つの点を選ぶ方法の選択
                vertices.Add(face.Vertices[i]);
                // GenerateTransformationMatrix rejects any triple that contains a null coordinate,
                // so the chosen three always have real coordinates.
                uvCoords.Add(face.Material.Texture.UvCoordinates[i]);
                for (int j = i + 1; j < num; j++)
                {
                    vertices.Add(face.Vertices[j]);
                    uvCoords.Add(face.Material.Texture.UvCoordinates[j]);
                    for (int k = j + 1; k < num; k++)
                    {
                        vertices.Add(face.Vertices[k]);
                        uvCoords.Add(face.Material.Texture.UvCoordinates[k]);

                        // 与えられた３つからローカル座標系を求める処理が成功したら
                        // インデックスをコピーする
                        if (calculator.GenerateTransformationMatrix(vertices, uvCoords))
                        {
                            optIndex0 = i;
                            optIndex1 = j;
                            optIndex2 = k;
                            // ループを止める
                            i = num;
                            // Ending all three loops this way still runs the RemoveAt calls below,
                            // which leaves the scratch lists empty.
                            j = num;
                            k = num;
                        }

                        //選んだ点を外す
                        vertices.RemoveAt(2);
                        uvCoords.RemoveAt(2);
                    }
                    vertices.RemoveAt(1);
                    uvCoords.RemoveAt(1);
                }
                vertices.RemoveAt(0);
                uvCoords.RemoveAt(0);
            }

            // 最適な予測によってテクスチャ座標の存在しない頂点について、
            // テクスチャ座標を計算する

            for (int i = 0; i < optIndex0; i++)
            {
                // The chosen indices themselves are skipped. Every index below optIndex2 is less
                // than num, so it exists in the coordinate list.
                if (null == face.Material.Texture.UvCoordinates[i])
                {
                    face.Material.Texture.UvCoordinates[i] =
                        calculator.GetTextureCoordinate(face.Vertices[i]);
                }
            }
            for (int i = optIndex0 + 1; i < optIndex1; i++)
            {
                if (null == face.Material.Texture.UvCoordinates[i])
                {
                    face.Material.Texture.UvCoordinates[i] =
                        calculator.GetTextureCoordinate(face.Vertices[i]);
                }
            }
            for (int i = optIndex1 + 1; i < optIndex2; i++)
            {
                if (null == face.Material.Texture.UvCoordinates[i])
                {
                    face.Material.Texture.UvCoordinates[i] =
                        calculator.GetTextureCoordinate(face.Vertices[i]);
                }
            }
            // Past optIndex2 the coordinate list may be shorter than the vertex list. Existing
            // null slots are filled, and coordinates for the remaining vertices are appended.
            for (int i = optIndex2 + 1; i < face.Vertices.Count; i++)
            {
                if (i < face.Material.Texture.UvCoordinates.Count)
                {
                    if (null == face.Material.Texture.UvCoordinates[i])
                    {
                        face.Material.Texture.UvCoordinates[i] =
                            calculator.GetTextureCoordinate(face.Vertices[i]);
                    }
                }
                else
                {
                    face.Material.Texture.UvCoordinates.Add(
                        calculator.GetTextureCoordinate(face.Vertices[i]));
                }
            }

            return face;
        }
    }
}

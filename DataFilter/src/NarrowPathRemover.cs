/*
 * Cleans planar polygon faces against a squared distance tolerance set at construction.
 * RemoveNarrowPaths fills in missing texture coordinates, then recursively cuts each face wherever
 * two outline edges overlap on one line. It replaces the input faces with the pieces, and pieces
 * facing against the original face become holes of the other pieces. MergeHolesIntoFaceVertices
 * goes the other way: a hole that runs along an outline edge is snapped onto that edge and spliced
 * into the outline, with texture coordinates taken from an affine map through three of the face's
 * vertices. IsOnEdge and IsOnLine supply the tolerance tests used by both passes.
 */
using System;
using System.Collections.Generic;

namespace DataFilter
{
    public partial class NarrowPathRemover : FaceOperator
    {
        /// <summary>
        /// Pairs a hole point's index with its position along the edge being tested, so after
        /// sorting by position the index still says which hole point it was.
        /// </summary>
        class IndexParameterPair
        {
            private int mIndex; // public accesser is only for read
            private double mParameter; // public accesser is only for read

            public IndexParameterPair(int index, double parameter)
            {
                this.mIndex = index;
                this.mParameter = parameter;
            }

            public int Index
            {
                get { return mIndex; }
            }

            public double Parameter
            {
                get { return mParameter; }
            }
        }

        /// <summary>
        /// Sorts pairs by ascending Parameter and puts null pairs last, so after a sort element 0
        /// is the on-edge hole point nearest the edge's start.
        /// </summary>
        class ParameterTComparer : IComparer<IndexParameterPair>
        {
            public virtual int Compare(IndexParameterPair x, IndexParameterPair y)
            {
                // A null x ranks after any real pair, and a null y ranks x before it.
                if (null == x) { return (null == y ? 0 : 1); }
                if (null == y) { return -1; }
                if (x.Parameter > y.Parameter) { return 1; }
                if (x.Parameter < y.Parameter) { return -1; }
                return 0;
            }
        }


        /// <summary>
        /// Works on each face in place and may replace list entries with the face returned by
        /// texture filling. Each outline edge j is tested against each hole, and a hole is merged
        /// only where part of it lies along that edge. Merged vertices go in after vertex j, so
        /// later values of j also reach the new outline edges. A face with fewer than three
        /// vertices only loses its holes.
        /// </summary>
        public void MergeHolesIntoFaceVertices(List<Face> faces)
        {
            if (null != faces)
            {
                // These scratch lists are created once and reused for every face and hole; each is
                // emptied before or after use, so no entries carry over between iterations.
                List<bool> isOnEdge = new List<bool>();
                // One calculator keeps the last map it built successfully. isSuccess records
                // whether that map belongs to the current face, because a failed search leaves the
                // previous face's map in place.
                TextureCoordinateCalculator calculator = new TextureCoordinateCalculator();
                List<Vertex> vertices = new List<Vertex>();
                List<Vertex> removedVertices = new List<Vertex>();
                List<TextureCoordinate> uvCoords = new List<TextureCoordinate>();
                List<TextureCoordinate> removedUvCoords = new List<TextureCoordinate>();
                Vector injectingVector = new Vector();

                for (int i = 0; i < faces.Count; i++)
                {
                    Face face = faces[i];
                    if (null != face)
                    {
                        if (null != face.Vertices)
                        {
                            if (face.Vertices.Count < 3) // ポリゴンを満たす頂点が足りないfaceは書き込まない
                            {
                                face.Holes.Clear(); // some internal process assumed that face has least 1 normal vector.
                            }
                            else if (null != face.Holes && face.Holes.Count > 0)
                            {
                                bool isSuccess = false;
                                // isSuccess stays false when the face has no texture coordinate
                                // list, so any splice then adds vertices without texture
                                // coordinates.
                                if (null == face.Material) { isSuccess = false; }
                                else if (null == face.Material.Texture) { isSuccess = false; }
                                else if (null == face.Material.Texture.UvCoordinates) { isSuccess = false; }
                                else
                                {
                                    isSuccess = false;

                                    // Missing coordinates are filled first, which gives the triple
                                    // search below more usable pairs; the returned face is stored
                                    // back into the list.
                                    face = TextureCoordinateCalculator.SetTextureCoordinatesForAllVertices(face) as Face;
                                    faces[i] = face;
                                    vertices.Clear();
                                    uvCoords.Clear();

                                    // Only indices that have both a vertex and a texture
                                    // coordinate are searched. Triples are tried in index order
                                    // and the first that yields a map wins.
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

                                    // テクスチャ行列を求める
                                    for (int j = 0; j < num; j++)
                                    {
                                        vertices.Add(face.Vertices[j]);
                                        uvCoords.Add(face.Material.Texture.UvCoordinates[j]);
                                        for (int k = j + 1; k < num; k++)
                                        {
                                            vertices.Add(face.Vertices[k]);
                                            uvCoords.Add(face.Material.Texture.UvCoordinates[k]);
                                            for (int l = k + 1; l < num; l++)
                                            {
                                                vertices.Add(face.Vertices[l]);
                                                uvCoords.Add(face.Material.Texture.UvCoordinates[l]);

                                                // 与えられた３つからローカル座標系を求める処理が成功したら
                                                if (calculator.GenerateTransformationMatrix(vertices, uvCoords))
                                                {
                                                    isSuccess = true;

                                                    // Setting all three counters to num ends the search,
                                                    // but the RemoveAt calls below still run on the way
                                                    // out, so the scratch lists are empty again for the
                                                    // next face.
                                                    j = num;
                                                    k = num;
                                                    l = num;
                                                }

                                                // Each loop level removes what it added, so at the
                                                // innermost test the lists hold exactly three
                                                // entries, in slots 0, 1 and 2.
                                                vertices.RemoveAt(2);
                                                uvCoords.RemoveAt(2);
                                            }
                                            vertices.RemoveAt(1);
                                            uvCoords.RemoveAt(1);
                                        }
                                        vertices.RemoveAt(0);
                                        uvCoords.RemoveAt(0);
                                    }
                                }

                                // The normal is used only in the orientation test before a splice,
                                // and it is recomputed after each splice.
                                Vector normVec = FaceUtility.GetNormalVector(face.Vertices);
                                for (int j = 0; j < face.Vertices.Count; j++)
                                {
                                    for (int k = 0; k < face.Holes.Count; k++)
                                    {
                                        List<Vertex> hole = face.Holes[k];
                                        if (null == hole)
                                        {
                                            // k is stepped back so the hole that shifts into slot
                                            // k is not skipped.
                                            face.Holes.RemoveAt(k);
                                            k--;
                                            continue;
                                        }

                                        Vertex sepStart = face.Vertices[j];
                                        Vertex sepEnd = face.Vertices[(j + 1) % face.Vertices.Count];

                                        if (null == sepStart || null == sepEnd)
                                        {
                                            // A null outline vertex ends the hole loop for this
                                            // edge only; the next edge is still tried.
                                            break; // to outer loop
                                        }
                                        // The edge direction serves as the axis for ordering
                                        // on-edge hole points and for projecting them onto the
                                        // edge.
                                        injectingVector.X = sepEnd.X - sepStart.X;
                                        injectingVector.Y = sepEnd.Y - sepStart.Y;
                                        injectingVector.Z = sepEnd.Z - sepStart.Z;

                                        isOnEdge.Clear();
                                        // Counts the current run of consecutive hole points that
                                        // lie on the edge.
                                        int nAdjacentEdgeVertexNum = 0;
                                        for (int l = 0; l < hole.Count; ++l)
                                        {
                                            Vertex point = hole[l];
                                            if (null == point)
                                            {
                                                hole.RemoveAt(l);
                                                l--;
                                                continue;
                                            }

                                            if (IsOnEdge(sepStart, sepEnd, point))
                                            {
                                                // A third point in a run makes the previous one
                                                // redundant. Stepping l back and removing it moves
                                                // the current point into that slot, whose true flag
                                                // now stands for it, so flags and points stay
                                                // aligned and each run shrinks to its first and last
                                                // point. Example: an on-edge run at 4, 5, 6 keeps 4
                                                // plus the point from 6, now at index 5.
                                                if (nAdjacentEdgeVertexNum > 1)
                                                {
                                                    l--;
                                                    hole.RemoveAt(l);
                                                    continue;
                                                }
                                                isOnEdge.Add(true);
                                                ++nAdjacentEdgeVertexNum;
                                            }
                                            else
                                            {
                                                isOnEdge.Add(false);
                                                nAdjacentEdgeVertexNum = 0;
                                            }
                                        }

                                        // Fewer than three points cannot enclose an area, so the
                                        // hole is discarded.
                                        if (hole.Count < 3)
                                        {
                                            face.Holes.RemoveAt(k);
                                            k--;
                                            continue;
                                        }

                                        // The run collapse above cannot see runs that wrap from
                                        // the last point to the first, so these cases trim them
                                        // the same way. If the last, first and second points are
                                        // all on the edge, the first is a middle point and is
                                        // removed. If the point before the last is also on the
                                        // edge, the last becomes a middle point too and is
                                        // removed. If only the last two and the first are on the
                                        // edge, the last is the middle point.
                                        if (isOnEdge[0])
                                        {
                                            if (isOnEdge[1])
                                            {
                                                if (isOnEdge[isOnEdge.Count - 1])
                                                {
                                                    hole.RemoveAt(0);
                                                    isOnEdge.RemoveAt(0);
                                                    if (isOnEdge[isOnEdge.Count - 2])
                                                    {
                                                        // hole and isOnEdge have equal lengths here, so
                                                        // isOnEdge.Count - 1 is also the hole's last index.
                                                        hole.RemoveAt(isOnEdge.Count - 1);
                                                        isOnEdge.RemoveAt(isOnEdge.Count - 1);
                                                    }
                                                }
                                            }
                                            else if (isOnEdge[isOnEdge.Count - 1] && isOnEdge[isOnEdge.Count - 2])
                                            {
                                                hole.RemoveAt(isOnEdge.Count - 1);
                                                isOnEdge.RemoveAt(isOnEdge.Count - 1);
                                            }
                                        }
                                        if (hole.Count < 3)
                                        {
                                            face.Holes.RemoveAt(k);
                                            k--;
                                            continue; // hole is weak. so this hole is discarded
                                        }

                                        // An on-edge point with neither neighbour on the edge
                                        // touches it at a single spot, so its flag is cleared and
                                        // it takes no part in the splice. After an on-edge point
                                        // the next one is skipped, since it is either its run
                                        // partner or off the edge.
                                        for (int l = 0; l < isOnEdge.Count; ++l)
                                        {
                                            if (isOnEdge[l])
                                            {
                                                if (!isOnEdge[((l + 1) % isOnEdge.Count)]
                                                && !isOnEdge[((l - 1 + isOnEdge.Count) % isOnEdge.Count)])
                                                {
                                                    isOnEdge[l] = false;
                                                }
                                                l++; // continuity of actual edge point is obvious, so skip next point
                                            }
                                        }

                                        // convert holes points to parameter of
                                        // P(t) = sepStart + t * injectingVector;

                                        List<IndexParameterPair> optionParameterList = new List<IndexParameterPair>();

                                        // This is the squared edge length, the denominator of the
                                        // projection parameter; negating the components does not
                                        // change it.
                                        double injectingVectorLengthSquare;
                                        {
                                            double x = -injectingVector.X;
                                            double y = -injectingVector.Y;
                                            double z = -injectingVector.Z;
                                            injectingVectorLengthSquare = (x * x + y * y + z * z);
                                        }
                                        double distanceSquare;
                                        double injectingVectorParameter;
                                        for (int l = 0; l < hole.Count; ++l)
                                        {
                                            if (isOnEdge[l])
                                            {
                                                Vertex point = hole[l];
                                                // distanceSquare holds the dot product (point −
                                                // sepStart)·edge, which is the parameter t scaled by
                                                // the squared edge length, so it orders points along
                                                // the edge just as t does.
                                                distanceSquare = (
                                                          (point.X - sepStart.X) * injectingVector.X
                                                        + (point.Y - sepStart.Y) * injectingVector.Y
                                                        + (point.Z - sepStart.Z) * injectingVector.Z);
                                                optionParameterList.Add(new IndexParameterPair(l, distanceSquare));

                                                // Each on-edge point is snapped onto the edge at t =
                                                // dot / |edge|². Example: sepStart (0,0,0), sepEnd
                                                // (2,0,0) and point (1,0.05,0) give dot 2, t 0.5 and
                                                // the new point (1,0,0). An edge of almost zero
                                                // length has no direction, so the point goes to the
                                                // edge's midpoint instead.
                                                if (injectingVectorLengthSquare > 1e-12) // fear of div 0. value is temporal. I don't know optimum value.
                                                {
                                                    injectingVectorParameter = distanceSquare / injectingVectorLengthSquare;
                                                    hole[l] = new Vertex(
                                                        sepStart.X + injectingVectorParameter * injectingVector.X,
                                                        sepStart.Y + injectingVectorParameter * injectingVector.Y,
                                                        sepStart.Z + injectingVectorParameter * injectingVector.Z);
                                                }
                                                else // like push on edge, if length of separating vector is 0
                                                {
                                                    hole[l] = new Vertex(
                                                        (sepEnd.X + sepStart.X) * 0.5,
                                                        (sepEnd.Y + sepStart.Y) * 0.5,
                                                        (sepEnd.Z + sepStart.Z) * 0.5);
                                                }

                                            }
                                        }

                                        // find path(not necessary closed) between 2 part of holes which are sentered at intersection of separeting vector and hole.
                                        if (optionParameterList.Count > 0)
                                        {
                                            // After the ascending sort, halfPoint is the on-edge
                                            // hole point nearest sepStart, and the hole is read
                                            // starting from there.
                                            optionParameterList.Sort(new ParameterTComparer());
                                            int halfPoint = optionParameterList[0].Index;
                                            // If the next point is on the edge, the hole is read
                                            // backwards from halfPoint, so that point comes last;
                                            // otherwise it is read forwards. Example with five
                                            // points and halfPoint 2: if point 3 is on the edge
                                            // the order is 2,1,0,4,3, and if not it is 2,3,4,0,1.
                                            if (isOnEdge[(halfPoint + 1) % isOnEdge.Count])
                                            {
                                                for (int l = 0; l < hole.Count; l++)
                                                {
                                                    int ll = halfPoint - l;
                                                    Vertex point = hole[(ll + hole.Count) % hole.Count];
                                                    removedVertices.Add(point);
                                                    if (isSuccess) // unsucess of computing matrix means whole of this face has not any association with texture coordinate
                                                    {
                                                        removedUvCoords.Add(calculator.GetTextureCoordinate(point));
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                for (int l = 0; l < hole.Count; l++)
                                                {
                                                    Vertex point = hole[(l + halfPoint) % hole.Count];
                                                    removedVertices.Add(point);
                                                    if (isSuccess)
                                                    {
                                                        removedUvCoords.Add(calculator.GetTextureCoordinate(point));
                                                    }
                                                }
                                            }

                                            // before is the first step of the sequence, and
                                            // crossing it with the face normal gives the side it
                                            // turns toward. The sequence is spliced in only when
                                            // that vector has a positive component along the edge
                                            // direction. Otherwise the hole stays and is tried
                                            // again against later edges.
                                            if (removedVertices.Count >= 2)
                                            {
                                                Vector moving = new Vector();
                                                Vector before = new Vector();
                                                before.X = removedVertices[1].X - removedVertices[0].X;
                                                before.Y = removedVertices[1].Y - removedVertices[0].Y;
                                                before.Z = removedVertices[1].Z - removedVertices[0].Z;

                                                moving.X = before.Y * normVec.Z - before.Z * normVec.Y;
                                                moving.Y = before.Z * normVec.X - before.X * normVec.Z;
                                                moving.Z = before.X * normVec.Y - before.Y * normVec.X;
                                                if (moving.X * injectingVector.X + moving.Y * injectingVector.Y + moving.Z * injectingVector.Z > 0.0)
                                                {
                                                    // Inserted right after sepStart, so the outline runs
                                                    // from sepStart through the hole points to sepEnd.
                                                    // Texture coordinates go in at the same index only
                                                    // when the list reaches index j, because InsertRange
                                                    // needs j + 1 to be no greater than the list's
                                                    // length.
                                                    face.Vertices.InsertRange(j + 1, removedVertices);
                                                    if (isSuccess && face.Material.Texture.UvCoordinates.Count > j)
                                                    {
                                                        face.Material.Texture.UvCoordinates.InsertRange(j + 1, removedUvCoords);
                                                    }
                                                    // Recomputed because the outline has changed; later
                                                    // holes are tested against the new normal.
                                                    normVec = FaceUtility.GetNormalVector(face.Vertices);
                                                    face.Holes.RemoveAt(k);
                                                    // k is stepped back so the next hole is not skipped
                                                    // after this removal.
                                                    k--;
                                                }
                                            }
                                            else
                                            {
                                                face.Holes.RemoveAt(k);
                                                k--;
                                            }
                                            // Cleared for the next hole whether or not the splice
                                            // happened.
                                            removedVertices.Clear();
                                            removedUvCoords.Clear();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Squared tolerance, compared only against squared quantities so no square root is taken.
        /// </summary>
        private double mSquareOfMinimumDistanceFromEdge;

        /// <summary>
        /// A point closer to an edge than minimumDistanceFromEdge counts as lying on it.
        /// </summary>
        public NarrowPathRemover(double minimumDistanceFromEdge)
        {
            mSquareOfMinimumDistanceFromEdge = minimumDistanceFromEdge * minimumDistanceFromEdge;
        }

        /// <summary>
        /// Replaces the list's contents with split pieces. Pieces are appended after the originals
        /// and the first numfaces entries are removed at the end, so a face whose split returns
        /// null disappears from the output.
        /// </summary>
        public void RemoveNarrowPaths(List<Face> faces)
        {
            if (null != faces)
            {
                // Removal runs back to front so that it does not shift indices still to be
                // visited; afterwards every face has a vertex list with at least three entries.
                for (int i = faces.Count - 1; i >= 0; i--)
                {
                    Face face = faces[i];
                    if (null == face)
                    {
                        faces.RemoveAt(i);
                    }
                    else if (null == face.Vertices)
                    {
                        faces.RemoveAt(i);
                    }
                    else if (face.Vertices.Count < 3)
                    {
                        faces.RemoveAt(i);
                    }
                }

                // numfaces fixes how many originals there are before pieces are appended, so the
                // loop never visits its own output.
                int numfaces = faces.Count;
                for (int i = 0; i < numfaces; i++)
                {
                    Face face = faces[i];
                    // Taken before splitting, this normal is the reference orientation for all
                    // pieces of this face.
                    Vector faceNormVec = FaceUtility.GetNormalVector(face.Vertices);

                    // Filling coordinates before the split means the coordinate ranges cut off
                    // along with the vertices are complete wherever a map could be built.
                    face = TextureCoordinateCalculator.SetTextureCoordinatesForAllVertices(face) as Face;

                    List<Face> additionalFaces = this.RemoveNarrowPathsRecursively(face);
                    if (null != additionalFaces)
                    {
                        // Pieces without at least three vertices are dropped, back to front so
                        // indices stay valid.
                        for (int j = additionalFaces.Count - 1; j >= 0; j--)
                        {
                            Face additionalFace = additionalFaces[j];
                            if (null == additionalFace)
                            {
                                additionalFaces.RemoveAt(j);
                            }
                            else if (null == additionalFace.Vertices)
                            {
                                additionalFaces.RemoveAt(j);
                            }
                            else if (additionalFace.Vertices.Count < 3)
                            {
                                additionalFaces.RemoveAt(j);
                            }
                        }

                        if (additionalFaces.Count > 0)
                        {
                            // frip both-side polygons which are caused by natural face face devider.
                            // in this time, reverse oriented polys
                            // and packing old polys

                            List<List<Vertex>> verticesListToRejoin = new List<List<Vertex>>();
                            // A piece whose normal points against the original face's normal is
                            // taken out and its outline kept; going back to front keeps the
                            // indices valid during removal.
                            for (int j = additionalFaces.Count - 1; j >= 0; j--)
                            {
                                Face additionalFace = additionalFaces[j];
                                Vector additionalFaceNormVec = FaceUtility.GetNormalVector(
                                    additionalFace.Vertices);
                                if (additionalFaceNormVec.X * faceNormVec.X
                                    + additionalFaceNormVec.Y * faceNormVec.Y
                                    + additionalFaceNormVec.Z * faceNormVec.Z < 0.0)
                                {
                                    verticesListToRejoin.Add(additionalFace.Vertices);
                                    additionalFaces.RemoveAt(j);
                                }
                            }

                            // Each remaining piece is rebuilt with its own holes plus a freshly
                            // allocated copy of every reversed outline as an extra hole, so pieces
                            // do not share Vertex objects through these added holes.
                            if (verticesListToRejoin.Count > 0)
                            {
                                for (int j = 0; j < additionalFaces.Count; j++)
                                {
                                    Face additionalFace = additionalFaces[j];

                                    List<List<Vertex>> holes = new List<List<Vertex>>();
                                    holes.AddRange(additionalFace.Holes);
                                    foreach (List<Vertex> vlst in verticesListToRejoin)
                                    {
                                        List<Vertex> newVertices = new List<Vertex>();
                                        for (int k = 0; k < vlst.Count; ++k)
                                        {
                                            newVertices.Add(new Vertex(vlst[k]));
                                        }
                                        holes.Add(newVertices);
                                    }
                                    additionalFaces[j] = new Face(
                                        additionalFace.Vertices, holes, additionalFace.Material
                                        , additionalFace.IsBillboard, additionalFace.BillboardOrigin);
                                }
                            }
                        }

                        faces.AddRange(additionalFaces);
                    }
                }
                // Drops the originals, leaving only the pieces appended above.
                faces.RemoveRange(0, numfaces);
            }
        }

        /// <summary>
        /// Tests whether point lies within the tolerance of the segment from start to end. The
        /// distance test compares |pointVec × sepVec|², which is the squared distance to the line
        /// times the squared length, with tol² · |sepVec|², so no division or root is needed. The
        /// projection parameter must then fall in [0, 1]. Example: start (0,0,0), end (2,0,0),
        /// point (1,0.05,0) and tolerance 0.1 give cross² 0.01 ≤ 0.04 and t = 0.5, so the result is
        /// true.
        /// </summary>
        bool IsOnEdge(Vertex start, Vertex end, Vertex point)
        {
            Vector sepVec = new Vector(end.X - start.X, end.Y - start.Y, end.Z - start.Z);
            double xx, yy, zz;
            xx = sepVec.X;
            yy = sepVec.Y;
            zz = sepVec.Z;
            double edgeLengthSquare = (xx * xx + yy * yy + zz * zz);

            Vector pointVec = new Vector(point.X - start.X, point.Y - start.Y, point.Z - start.Z);

            // if edge is shorter than a margin,
            // decide whether a point wonn near endpoints or wonn near edge
            Vector cross = new Vector();
            // A segment shorter than the smaller of 1e-12 and the squared tolerance has no usable
            // direction, so the test falls back to distance from start alone.
            double margin = 1e-12;
            if (1e-12 > mSquareOfMinimumDistanceFromEdge)
            {
                margin = mSquareOfMinimumDistanceFromEdge;
            }
            if (edgeLengthSquare < margin)
            {
                double xy = pointVec.X;
                double yx = pointVec.Y;
                double zy = pointVec.Z;
                double fixingDistanceSquare = yx * yx + xy * xy + zy * zy;
                if (fixingDistanceSquare > mSquareOfMinimumDistanceFromEdge)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            cross.X = pointVec.Z * sepVec.Y - pointVec.Y * sepVec.Z;
            cross.Y = pointVec.X * sepVec.Z - pointVec.Z * sepVec.X;
            cross.Z = pointVec.Y * sepVec.X - pointVec.X * sepVec.Y;

            double xz = cross.X;
            double yz = cross.Y;
            double zx = cross.Z;
            double fixingDistanceSquare2 = yz * yz + xz * xz + zx * zx;
            if (fixingDistanceSquare2 > mSquareOfMinimumDistanceFromEdge * edgeLengthSquare)
            {
                return false;
            }

            // Points beyond either end of the segment are rejected even when they are close to its
            // line.
            double parameter = (pointVec.Y * sepVec.Y + pointVec.X * sepVec.X + pointVec.Z * sepVec.Z) / edgeLengthSquare;
            if (parameter > 1.0)
            {
                return false;
            }
            if (parameter < 0.0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same test as IsOnEdge without the range check on t, so it accepts points near the
        /// infinite line through start and end, including points past either end.
        /// </summary>
        bool IsOnLine(Vertex start, Vertex end, Vertex point)
        {
            Vector sepVec = new Vector(end.X - start.X, end.Y - start.Y, end.Z - start.Z);
            double x, y, z;
            x = sepVec.X;
            y = sepVec.Y;
            z = sepVec.Z;
            double edgeLengthSquare = (y * y + x * x + z * z);

            Vector pointVec = new Vector(point.X - start.X, point.Y - start.Y, point.Z - start.Z);

            // if edge is shorter than a margin,
            // decide whether a point wonn near endpoints or wonn near edge
            Vector cross = new Vector();
            double margin = 1e-12;
            if (1e-12 > mSquareOfMinimumDistanceFromEdge)
            {
                margin = mSquareOfMinimumDistanceFromEdge;
            }
            if (edgeLengthSquare < margin)
            {
                double xy = pointVec.X;
                double yx = pointVec.Y;
                double zy = pointVec.Z;
                double fixingDistanceSquare = yx * yx + xy * xy + zy * zy;
                if (fixingDistanceSquare > mSquareOfMinimumDistanceFromEdge)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            cross.X = pointVec.Z * sepVec.Y - pointVec.Y * sepVec.Z;
            cross.Y = pointVec.X * sepVec.Z - pointVec.Z * sepVec.X;
            cross.Z = pointVec.Y * sepVec.X - pointVec.X * sepVec.Y;

            double xy0 = cross.X;
            double yx0 = cross.Y;
            double zy0 = cross.Z;
            double fixingDistanceSquare0 = yx0 * yx0 + xy0 * xy0 + zy0 * zy0;

            return (fixingDistanceSquare0 <= (mSquareOfMinimumDistanceFromEdge * edgeLengthSquare));
        }

        /// <summary>
        /// Returns null when the face has no usable outline, otherwise its pieces once every
        /// overlap has been cut out; the face's vertex list is changed in place. Each call cuts at
        /// most one overlap and recurses on both the cut-off part and the rest. Each part has fewer
        /// vertices than before, so the recursion ends.
        /// </summary>
        List<Face> RemoveNarrowPathsRecursively(Face face)
        {
            if (null == face)
            {
                return null;
            }

            if (null == face.Vertices)
            {
                return null;
            }

            if (face.Vertices.Count < 3)
            {
                return null;
            }

            int distance = 0;
            int opponentIndex = 0;
            bool find = false;
            List<Face> allocatedFaces = null;
            List<TextureCoordinate> allocationFaceuvs = null;
            Vector line0 = new Vector();
            Vector line1 = new Vector();
            Vector cross = new Vector();

            // 折り返している同一直線上の頂点を取り除く
            for (int current = 0; current < face.Vertices.Count; current++)
            {
                int next = (current + 1) % face.Vertices.Count;
                Vertex currentVertex = face.Vertices[current];
                Vertex nextVertex = face.Vertices[next];
                Vertex afterNextVertex = face.Vertices[(current + 2) % face.Vertices.Count];
                line0.X = nextVertex.X - currentVertex.X;
                line0.Y = nextVertex.Y - currentVertex.Y;
                line0.Z = nextVertex.Z - currentVertex.Z;
                line1.X = afterNextVertex.X - nextVertex.X;
                line1.Y = afterNextVertex.Y - nextVertex.Y;
                line1.Z = afterNextVertex.Z - nextVertex.Z;

                cross.X = line0.Y * line1.Z - line0.Z * line1.Y;
                cross.Y = line1.X * line0.Z - line0.X * line1.Z;
                cross.Z = line0.X * line1.Y - line1.X * line0.Y;

                // The middle vertex is a fold-back spike when the two edges through it point in
                // nearly opposite directions: the dot product is negative and sin² of the angle is
                // below 1e-12, tested as |l0×l1|² < 1e-12·|l0|²·|l1|² to avoid roots. Example:
                // (0,0,0), (2,0,0), (1,0,0) give dot −2 and cross 0, so (2,0,0) is removed.
                if (line0.X * line1.X + line1.Y * line0.Y + line0.Z * line1.Z < 0.0)
                {
                    double crossLengthSquare = cross.Y * cross.Y + cross.X * cross.X + cross.Z * cross.Z;
                    double line0LengthSquare = line0.X * line0.X + line0.Y * line0.Y + line0.Z * line0.Z;
                    double line1LengthSquare = line1.X * line1.X + line1.Y * line1.Y + line1.Z * line1.Z;
                    if (crossLengthSquare < line0LengthSquare * 1e-12 * line1LengthSquare)
                    {
                        face.Vertices.RemoveAt(next);
                        if (face.Vertices.Count < 3)
                        {
                            return null;
                        }
                        // The same vertex is checked again against its new neighbours, because a
                        // removal can expose another spike.
                        current--;
                    }
                }
            }

            // Looks for the first edge, from outer to outer+1, that overlaps the inner edge on one
            // line. One endpoint must be on the inner segment and the other on that segment or on
            // its line. offset starts at 2, so the inner edge and the edge right after it are
            // never paired.
            for (int inner = 0; inner < face.Vertices.Count; inner++)
            {
                Vertex innerVertex = face.Vertices[inner];
                Vertex nextInnerVertex = face.Vertices[(inner + 1) % face.Vertices.Count];

                for (int offset = 2; offset < face.Vertices.Count; offset++)
                {
                    int outer = (offset + inner) % face.Vertices.Count;
                    Vertex outerVertex = face.Vertices[outer];
                    Vertex nextOuterVertex = face.Vertices[(outer + 1) % face.Vertices.Count];

                    if ((IsOnEdge(innerVertex, nextInnerVertex, outerVertex)
                            && (IsOnEdge(innerVertex, nextInnerVertex, nextOuterVertex) || IsOnLine(innerVertex, nextInnerVertex, nextOuterVertex)))
                        || (IsOnLine(innerVertex, nextInnerVertex, outerVertex) && IsOnEdge(innerVertex, nextInnerVertex, nextOuterVertex)))
                    {
                        // The cut-off part runs from just after the earlier edge's start up to the
                        // later edge's start. For n = 8, inner 1 and outer 5 that is indices 2 to
                        // 5 (opponentIndex 2, distance 4); for inner 6 and outer 2 it is indices 3
                        // to 6. opponentIndex + distance never exceeds the count, so GetRange
                        // needs no wrap.
                        if (outer > inner)
                        {
                            opponentIndex = (inner + 1) % face.Vertices.Count;
                            distance = outer - inner;
                        }
                        else
                        {
                            opponentIndex = (outer + 1) % face.Vertices.Count;
                            distance = inner - outer;
                        }
                        inner = face.Vertices.Count;// インナーのループを抜ける
                        offset = face.Vertices.Count;// アウターのループを抜ける
                        find = true;
                    }
                }
            }

            if (find)
            {
                // The cut-off vertices are taken out of the face's own list, and the rest stays in
                // place.
                List<Vertex> allocationFaceVertices = face.Vertices.GetRange(opponentIndex, distance);

                face.Vertices.RemoveRange(opponentIndex, distance);
                // Texture coordinates are cut at the same indices when the list reaches
                // opponentIndex. A shorter list is cut only as far as it goes, so
                // allocationFaceuvs may be shorter than the cut vertices or may stay null.
                if (null != face.Material && null != face.Material.Texture
                    && null != face.Material.Texture.UvCoordinates && opponentIndex < face.Material.Texture.UvCoordinates.Count)
                {
                    if (distance + opponentIndex > face.Material.Texture.UvCoordinates.Count)
                    {
                        int cnt = face.Material.Texture.UvCoordinates.Count - opponentIndex;
                        allocationFaceuvs = face.Material.Texture.UvCoordinates.GetRange(opponentIndex, cnt);
                        face.Material.Texture.UvCoordinates.RemoveRange(opponentIndex, cnt);
                    }
                    else
                    {
                        allocationFaceuvs = face.Material.Texture.UvCoordinates.GetRange(opponentIndex, distance);
                        face.Material.Texture.UvCoordinates.RemoveRange(opponentIndex, distance);
                    }
                }

                if (allocationFaceVertices.Count >= 3)
                {
                    // Both parts keep every hole: the original face keeps its list and the new
                    // piece gets fresh copies. Empty holes are left out, and holes stays null when
                    // none remain.
                    List<List<Vertex>> holes = null;
                    if (null != face.Holes)
                    {
                        foreach (List<Vertex> vlst in face.Holes)
                        {
                            List<Vertex> newVertices = new List<Vertex>();
                            foreach (Vertex vert in vlst)
                            {
                                newVertices.Add(new Vertex(vert));
                            }

                            if (newVertices.Count > 0)
                            {
                                if (null == holes)
                                {
                                    holes = new List<List<Vertex>>();
                                }
                                holes.Add(newVertices);
                            }
                        }
                    }
                    // When CreateFace returns null, the cut-off part is neither split further nor
                    // returned.
                    Face newFace = CreateFace(face, allocationFaceVertices, holes, allocationFaceuvs);
                    if (null != newFace)
                    {
                        allocatedFaces = this.RemoveNarrowPathsRecursively(newFace);
                    }
                }
                // The rest of the face is processed after the cut-off part. Its pieces come first
                // in the result, followed by the cut-off part's pieces, and null is returned only
                // when neither yields any.
                List<Face> additionalFaces = this.RemoveNarrowPathsRecursively(face);
                if (null != allocatedFaces && allocatedFaces.Count > 0)
                {
                    if (null == additionalFaces)
                    {
                        additionalFaces = allocatedFaces;
                    }
                    else
                    {
                        additionalFaces.AddRange(allocatedFaces);
                    }
                }
                return additionalFaces;
            }

            // No overlap is left, so the face itself is the only piece.
            List<Face> ret = new List<Face>();
            ret.Add(face);
            return ret;
        }
    }
}

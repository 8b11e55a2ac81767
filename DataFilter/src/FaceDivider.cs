/*
 * Splits a polygon face and any holes it has by a plane, given as a point and a normal, and sorts
 * the pieces into Uppers and Lowers. Divide finds where each boundary edge crosses the plane using
 * GetIntersection. It places uncut faces whole and picks a direction in the plane along which to
 * sort the crossings. It then cuts each hole with DivideVerticesRecursively and the outer boundary
 * with DivideFaceRecursively. Both recursive methods take the first two sorted crossings, cut the
 * polygon between them and recurse on the pieces. They consume the sorted crossing lists and edit
 * the face's vertex, hole and texture coordinate lists in place.
 */
using System;
using System.Collections.Generic;

namespace DataFilter
{
    /// <summary>
    /// The cutting plane is the set of points p where (p − mpDividerPoint) · mpDividerNormal is
    /// zero. Every side test here takes the sign of that product: positive means the upper side and
    /// negative means the lower side.
    /// </summary>
    public class FaceDivider : FaceOperator
    {
        private Vector mpDividerNormal;
        private Vector mpDividerPoint;

        /// <summary>
        /// Both references are stored as given. A null normal makes Divide return null.
        /// </summary>
        public FaceDivider(Vector dividerPoint, Vector dividerNormal)
        {
            mpDividerPoint = dividerPoint;
            mpDividerNormal = dividerNormal;
        }

        /// <summary>
        /// Returns null for a null face, vertex list or normal, for an odd number of crossings,
        /// when all crossings are too close together to give a direction, or when the first cut
        /// cannot be made. Otherwise it returns the pieces sorted into Uppers and Lowers.
        /// </summary>
        public DividedFaces Divide(Face face)
        {
            if (null == face)
            {
                return null;
            }

            if (null == face.Vertices)
            {
                return null;
            }

            if (null == mpDividerNormal)
            {
                return null;
            }

            // テクスチャー座標を割り当てる                  
            face = TextureCoordinateCalculator.SetTextureCoordinatesForAllVertices(face);

            // One crossing is collected per boundary edge that passes through the plane, in edge
            // order. GetIntersection skips edges that only touch the plane and reports a crossing
            // through a vertex once, on the edge that starts at that vertex.
            List<Intersection> intersections = new List<Intersection>();
            if (0 < face.Vertices.Count)
            {
                for (int vertexIndex = 0; vertexIndex < face.Vertices.Count; vertexIndex++)
                {
                    Intersection intersection = GetIntersection(face.Vertices, vertexIndex);
                    if (null != intersection)
                    {
                        intersections.Add(intersection);
                    }
                }
            }


            // DivideFaceRecursively consumes crossings two at a time, so an odd count cannot be
            // paired off and the face is not divided.
            if (0 != intersections.Count % 2)
            {                                   // 交点が　奇数の場合
                return null;
            }

            if (intersections.Count <= 0)   // 交点の数が０の場合（貫いていない場合）
            {
                DividedFaces dividedFacess = null;
                // For an uncut face, the first vertex off the plane decides the side. Example:
                // signed values 0, 0, −2 put the whole face in Lowers.
                foreach (Vertex vertex in face.Vertices)
                {
                    double vertexToDividerPointX = vertex.X - mpDividerPoint.X;
                    double vertexToDividerPointY = vertex.Y - mpDividerPoint.Y;
                    double vertexToDividerPointZ = vertex.Z - mpDividerPoint.Z;
                    double dot = vertexToDividerPointX * mpDividerNormal.X + vertexToDividerPointY * mpDividerNormal.Y + vertexToDividerPointZ * mpDividerNormal.Z;
                    if (dot > 0.0)
                    {
                        dividedFacess = new DividedFaces();
                        dividedFacess.Uppers.Add(face);
                        break;
                    }
                    else if (dot < 0.0)
                    {
                        dividedFacess = new DividedFaces();
                        dividedFacess.Lowers.Add(face);
                        break;
                    }
                }

                // Every vertex lies on the plane, so the face is coplanar with the divider. A face
                // normal pointing against the divider normal (negative dot) goes to Uppers;
                // anything else goes to Lowers, including a dot of exactly zero.
                if (null == dividedFacess)
                {
                    dividedFacess = new DividedFaces();
                    Vector faceNormal = FaceUtility.GetNormalVector(face.Vertices);
                    double dot = mpDividerNormal.X * faceNormal.X + mpDividerNormal.Y * faceNormal.Y + mpDividerNormal.Z * faceNormal.Z;
                    if (dot < 0.0)
                    {
                        dividedFacess.Uppers.Add(face);
                    }
                    else
                    {
                        dividedFacess.Lowers.Add(face);
                    }
                }

                return dividedFacess;

            }

            // Finds the first consecutive pair of crossings, in edge order and wrapping from last
            // to first, that are more than 1e-6 apart (squared length at least 1e-12). Their
            // normalized difference is a unit vector lying in the plane, up to rounding, because
            // both points lie on it.
            Vector parallelUnitVector = new Vector();
            bool isParallelUnitVectorFound = false;
            int parallelUnitVectorIndex = 0;
            for (; parallelUnitVectorIndex < intersections.Count; parallelUnitVectorIndex++)
            {
                parallelUnitVector.X = intersections[(parallelUnitVectorIndex + 1) % intersections.Count].IntersectionCoordinate.X
                                        - intersections[parallelUnitVectorIndex].IntersectionCoordinate.X;
                parallelUnitVector.Y = intersections[(parallelUnitVectorIndex + 1) % intersections.Count].IntersectionCoordinate.Y
                                        - intersections[parallelUnitVectorIndex].IntersectionCoordinate.Y;
                parallelUnitVector.Z = intersections[(parallelUnitVectorIndex + 1) % intersections.Count].IntersectionCoordinate.Z
                                        - intersections[parallelUnitVectorIndex].IntersectionCoordinate.Z;

                // 各成分の二乗和を求める
                double squareOfNorm = parallelUnitVector.X * parallelUnitVector.X + parallelUnitVector.Y * parallelUnitVector.Y + parallelUnitVector.Z * parallelUnitVector.Z;
                // 二乗和が小さすぎる場合は次の交点の組を調べる。
                if (squareOfNorm < 1e-12)
                {
                    continue;
                }

                // ルートをとって、
                double norm = Math.Sqrt(squareOfNorm);
                // 正規化する。
                parallelUnitVector.X = parallelUnitVector.X / norm;
                parallelUnitVector.Y = parallelUnitVector.Y / norm;
                parallelUnitVector.Z = parallelUnitVector.Z / norm;
                isParallelUnitVectorFound = true;
                break;
            }

            // All crossings coincide within the tolerance, so no in-plane direction can be formed
            // and the face is not split.
            if (!isParallelUnitVectorFound)
            {
                return null;
            }
            // 法線方向と交線に平行な方向の外積から、直交方向のベクトルを求める。
            Vector orthogonalPrllelVector = new Vector(mpDividerNormal.Y * parallelUnitVector.Z - mpDividerNormal.Z * parallelUnitVector.Y,
                                                mpDividerNormal.Z * parallelUnitVector.X - mpDividerNormal.X * parallelUnitVector.Z,
                                                mpDividerNormal.X * parallelUnitVector.Y - mpDividerNormal.Y * parallelUnitVector.X);

            // Centroid of all crossing points. The offsets from it feed the angle fit below.
            Vector centerVectorOfIntersections = new Vector();
            for (int intersectionIndex = 0; intersectionIndex < intersections.Count; intersectionIndex++)
            {
                centerVectorOfIntersections.X += intersections[intersectionIndex].IntersectionCoordinate.X;
                centerVectorOfIntersections.Y += intersections[intersectionIndex].IntersectionCoordinate.Y;
                centerVectorOfIntersections.Z += intersections[intersectionIndex].IntersectionCoordinate.Z;
            }
            // The count is even and at least 2 here, so these divisions never divide by zero.
            centerVectorOfIntersections.X = centerVectorOfIntersections.X / intersections.Count;
            centerVectorOfIntersections.Y = centerVectorOfIntersections.Y / intersections.Count;
            centerVectorOfIntersections.Z = centerVectorOfIntersections.Z / intersections.Count;

            // Create Rotation Matrix
            double tan = 0.0;
            double numerator = 0.0;
            double denominator = 0.0;
            Vector centerToIntersectionVector = new Vector();
            // For each offset r from the centroid, a = r · parallelUnitVector and b = r ·
            // orthogonalPrllelVector. The numerator sums a·b and the denominator sums b² − a².
            for (int intersectionIndex = 0; intersectionIndex < intersections.Count; intersectionIndex++)
            {
                centerToIntersectionVector.X = intersections[intersectionIndex].IntersectionCoordinate.X - centerVectorOfIntersections.X;
                centerToIntersectionVector.Y = intersections[intersectionIndex].IntersectionCoordinate.Y - centerVectorOfIntersections.Y;
                centerToIntersectionVector.Z = intersections[intersectionIndex].IntersectionCoordinate.Z - centerVectorOfIntersections.Z;
                double dotParallelVectorAndCenterToIntersectionVector = centerToIntersectionVector.X * parallelUnitVector.X
                                                                            + centerToIntersectionVector.Y * parallelUnitVector.Y
                                                                            + centerToIntersectionVector.Z *parallelUnitVector.Z;
                double dotOrthogonalPrllelVectorAndCenterToIntersectionVector = centerToIntersectionVector.Y * orthogonalPrllelVector.Y
                                                                            + centerToIntersectionVector.X * orthogonalPrllelVector.X
                                                                            + centerToIntersectionVector.Z * orthogonalPrllelVector.Z;
                numerator = (dotOrthogonalPrllelVectorAndCenterToIntersectionVector) * (dotParallelVectorAndCenterToIntersectionVector) + numerator;
                denominator = dotOrthogonalPrllelVectorAndCenterToIntersectionVector * dotOrthogonalPrllelVectorAndCenterToIntersectionVector
                            - dotParallelVectorAndCenterToIntersectionVector * dotParallelVectorAndCenterToIntersectionVector + denominator;
            }
            // theta is half of atan2(2Σab, Σ(b² − a²)). Example: if all crossings lie on one line
            // along the parallel vector, every b is 0, so the numerator is 0 and the denominator
            // is negative. Then theta is ±π/2 and the rotated vector is ±orthogonalPrllelVector.
            double theta = Math.Atan2(numerator * 2.0, denominator) * 0.5;
            double sineTheta = Math.Sin(theta);
            double cosineTheta = Math.Cos(theta);

            // Mixing two in-plane vectors keeps the rotated vector in the plane. directionVector,
            // computed next as rotatedParallelVector × mpDividerNormal, is in the plane and
            // perpendicular to it. In the collinear example above, with a unit normal,
            // directionVector comes out as ±parallelUnitVector, so the crossings are sorted along
            // their common line.
            Vector rotatedParallelVector = new Vector(parallelUnitVector.X * cosineTheta + orthogonalPrllelVector.X * sineTheta,
                                                      parallelUnitVector.Y * cosineTheta + orthogonalPrllelVector.Y * sineTheta,
                                                      parallelUnitVector.Z * cosineTheta + orthogonalPrllelVector.Z * sineTheta);
            // 交点を並べる方向ベクトル
            Vector directionVector = new Vector(mpDividerNormal.Z * rotatedParallelVector.Y - mpDividerNormal.Y * rotatedParallelVector.Z,
                                                mpDividerNormal.X * rotatedParallelVector.Z - mpDividerNormal.Z * rotatedParallelVector.X,
                                                mpDividerNormal.Y * rotatedParallelVector.X - mpDividerNormal.X * rotatedParallelVector.Y);

            // 穴に交わる交線の処理
            List<List<Vertex>> upperHoles = new List<List<Vertex>>();
            // Hole pieces are gathered per side. Each face piece that DivideFaceRecursively
            // creates on a side is given that side's whole list through CreateFace.
            List<List<Vertex>> lowerHoles = new List<List<Vertex>>();

            // A single list is reused for every hole. The IntersectionContainer sorts this same
            // list, and DivideVerticesRecursively removes entries from it, so the list is cleared
            // before each hole.
            List<Intersection> holeIntersections = new List<Intersection>();
            if (null != face.Holes)
            {
                // Holes are cut before the outer boundary so that the finished hole lists exist
                // when DivideFaceRecursively passes them to CreateFace.
                for (int holesIndex = 0; holesIndex < face.Holes.Count; holesIndex++)
                {
                    List<Vertex> vertices = face.Holes[holesIndex];     // ひとつの穴の　頂点群という座標のリストを取得
                    if (null != vertices)
                    {
                        holeIntersections.Clear();
                        for (int vertexIndex = 0; vertexIndex < vertices.Count; vertexIndex++)  //穴の頂点群という座標のリストの数だけ繰り返し
                        {
                            Intersection intersection = GetIntersection(vertices, vertexIndex);
                            if (null != intersection)
                            {
                                holeIntersections.Add(intersection);
                            }
                        }

                        // Hole crossings are sorted by the same directionVector as the outer
                        // boundary's, so adjacent entries are neighbours along the cut line.
                        IntersectionContainer intersectionContainer = new IntersectionContainer(holeIntersections, directionVector);

                        // 穴に交わる交線で分断する。
                        DividedVerticesAndIntersections dividedVerticesAndIntersections = DivideVerticesRecursively(
                            new VerticesIntersectionsPair(vertices, intersectionContainer));


                        // 穴が分断されなかった場合
                        if (null == dividedVerticesAndIntersections)
                        {
                            // Null means the hole was not cut: it had fewer than two crossings, or
                            // the first pair starts on the same edge. The hole is then placed
                            // whole by its first vertex off the plane.
                            bool isHoleAdded = false;
                            foreach (Vertex vertex in vertices)
                            {
                                double vertexToDividerPointX = vertex.X - mpDividerPoint.X;
                                double vertexToDividerPointY = vertex.Y - mpDividerPoint.Y;
                                double vertexToDividerPointZ = vertex.Z - mpDividerPoint.Z;
                                double dot = vertexToDividerPointX * mpDividerNormal.X + vertexToDividerPointY * mpDividerNormal.Y + vertexToDividerPointZ * mpDividerNormal.Z;

                                if (dot > 0)
                                {
                                    upperHoles.Add(vertices);
                                    isHoleAdded = true;
                                    break;
                                }
                                else if (dot < 0)
                                {
                                    lowerHoles.Add(vertices);
                                    isHoleAdded = true;
                                    break;
                                }
                            }
                            // すべての頂点が分断面上にある場合は上側とする。
                            if (!isHoleAdded)
                            {
                                upperHoles.Add(vertices);
                            }
                        }
                        else
                        {
                            // The pieces of a cut hole are the vertex lists produced by the
                            // recursion. When a cut yields two pieces, one of them is the hole's
                            // own list from face.Holes, edited in place.
                            if (null != dividedVerticesAndIntersections.Uppers)
                            {
                                foreach (VerticesIntersectionsPair verticesIntersectionsPair in dividedVerticesAndIntersections.Uppers)
                                {
                                    upperHoles.Add(verticesIntersectionsPair.Vertices);
                                }
                            }
                            if (null != dividedVerticesAndIntersections.Lowers)
                            {
                                foreach (VerticesIntersectionsPair verticesIntersectionsPair in dividedVerticesAndIntersections.Lowers)
                                {
                                    lowerHoles.Add(verticesIntersectionsPair.Vertices);
                                }
                            }
                        }
                    }
                }
            }


            // The outer crossings are sorted in place by the same direction and handed to the
            // recursion, which uses them up two at a time.
            IntersectionContainer intersectionContainer1 = new IntersectionContainer(intersections, directionVector);

            var dividedFluidsAndIntersections = DivideFaceRecursively(
                new FaceIntersectionsPair(face, intersectionContainer1), upperHoles, lowerHoles);
            if (null == dividedFluidsAndIntersections)
            {
                return null;
            }

            // Only the faces are returned; the leftover crossing containers are dropped.
            DividedFaces dividedFaces = new DividedFaces();

            if (null != dividedFluidsAndIntersections.Uppers)
            {
                List<Face> uppers = dividedFaces.Uppers;
                foreach (FaceIntersectionsPair faceIntersectionPair in dividedFluidsAndIntersections.Uppers)
                {
                    uppers.Add(faceIntersectionPair.Face);
                }
            }
            if (null != dividedFluidsAndIntersections.Lowers)
            {
                List<Face> lowers = dividedFaces.Lowers;
                foreach (FaceIntersectionsPair faceIntersectionPair in dividedFluidsAndIntersections.Lowers)
                {
                    lowers.Add(faceIntersectionPair.Face);
                }
            }
            return dividedFaces;
        }


        /// <summary>
        /// Tests the edge from vertices[vertexIndex] to the next vertex and returns its crossing,
        /// or null if the edge does not pass through the plane. value0 and value are the signed
        /// values of the edge's start and end.
        /// </summary>
        private Intersection GetIntersection(List<Vertex> vertices, int vertexIndex)
        {
            if (null == mpDividerNormal)
            {
                return null;
            }
            if (null == mpDividerPoint)
            {
                return null;
            }
            if (null == vertices)
            {
                return null;
            }
            if (vertexIndex >= vertices.Count)
            {
                return null;
            }

            var vertex0 = vertices[vertexIndex];
            // The modulo closes the polygon: with 4 vertices, index 3 pairs with vertex 0.
            var vertex1 = vertices[(vertexIndex + 1) % vertices.Count];

            var vertex0ToDividerPoint = new Vector(
                vertex0.X - mpDividerPoint.X,
                vertex0.Y - mpDividerPoint.Y,
                vertex0.Z - mpDividerPoint.Z);
            var vertex1ToDividerPoint = new Vector(
                vertex1.X - mpDividerPoint.X,
                vertex1.Y - mpDividerPoint.Y,
                vertex1.Z - mpDividerPoint.Z);

            var value0 = vertex0ToDividerPoint.X * mpDividerNormal.X + vertex0ToDividerPoint.Y * mpDividerNormal.Y + vertex0ToDividerPoint.Z * mpDividerNormal.Z;
            var value = vertex1ToDividerPoint.X * mpDividerNormal.X + vertex1ToDividerPoint.Y * mpDividerNormal.Y + vertex1ToDividerPoint.Z * mpDividerNormal.Z;

            if (value * value0 > 0)
            {
                return null;
            }

            // An edge that ends on the plane is not counted. If the boundary goes on through the
            // plane, the next edge starts at that vertex and reports the crossing there.
            if (0.0 == value)
            {
                return null;
            }

            // The start sits on the plane, so the edge only counts if the boundary actually passes
            // through. The code walks back over earlier vertices, skipping those on the plane, to
            // the first one off it. If that vertex is on the end's side, the boundary only touches
            // the plane. Example: signed values +1, 0, −2 around the start give a crossing; −1, 0,
            // −2 do not.
            if (0.0 == value0)
            {
                var checkedVertexCount = 1;
                if (1 < vertices.Count)
                {
                    // The walk visits at most Count − 1 vertices, from vertexIndex − 1 back to
                    // vertexIndex + 1, so index + Count never goes negative. If every other vertex
                    // is on the plane, the walk reaches vertex1 itself; its product with value is
                    // positive, so the edge is rejected.
                    for (int index = vertexIndex - 1; checkedVertexCount < vertices.Count; index--)
                    {
                        var v = vertices[(index + vertices.Count) % vertices.Count];

                        var vToDividerPoint = new Vector(
                            v.X - mpDividerPoint.X,
                            v.Y - mpDividerPoint.Y,
                            v.Z - mpDividerPoint.Z);

                        var value2 = vToDividerPoint.X * mpDividerNormal.X + vToDividerPoint.Y * mpDividerNormal.Y + vToDividerPoint.Z * mpDividerNormal.Z;

                        if (0.0 == value2)
                        {
                            ++checkedVertexCount;
                            continue;
                        }

                        if (value * value2 > 0)
                        {
                            return null;
                        }
                        break;
                    }
                }
            }

            // True when the edge ends on the positive (upper) side of the plane.
            var isLowerToUpper = (value > 0.0);


            // dot is the edge vector projected on the normal. When |dot| is below 1e-6, the edge
            // runs nearly along the plane, so the start vertex is taken with parameter 0 instead
            // of dividing by dot.
            var dot = (vertex1.X - vertex0.X) * mpDividerNormal.X + (vertex1.Y - vertex0.Y) * mpDividerNormal.Y + (vertex1.Z - vertex0.Z) * mpDividerNormal.Z;

            double parameterT;
            Vector intersectionCoordinate;
            if (dot * dot < 1e-12)
            {
                parameterT = 0.0;
                intersectionCoordinate = new Vector(vertex0.X, vertex0.Y, vertex0.Z);
            }
            else
            {
                // parameterT is the fraction along the edge at which the plane is met. Example:
                // plane z = 0 with normal (0,0,1) and an edge from z = −1 to z = 3 give dot = 4
                // and T = 1/4, so the point is at z = −1 + 4 × 0.25 = 0. GetTextureCoordinate
                // later uses the same T.
                parameterT = ((mpDividerPoint.X - vertex0.X) * mpDividerNormal.X + (mpDividerPoint.Y - vertex0.Y) * mpDividerNormal.Y + (mpDividerPoint.Z - vertex0.Z) * mpDividerNormal.Z) / dot;

                intersectionCoordinate = new Vector(
                    (vertex1.X - vertex0.X) * parameterT + vertex0.X,
                    (vertex1.Y - vertex0.Y) * parameterT + vertex0.Y,
                    (vertex1.Z - vertex0.Z) * parameterT + vertex0.Z);
            }

            return new Intersection(vertexIndex, isLowerToUpper, parameterT, intersectionCoordinate);
        }

        /// <summary>
        /// One edge crossing: the edge's start index, whether the boundary goes from lower to upper
        /// there, the fraction along the edge, and the point.
        /// </summary>
        private class Intersection
        {
            private Vector mpCoordinate;
            private double mpParameter;
            private bool mpLowerToUpper;
            private int mpStartVertexIndex;

            public Intersection(int startVertexIndex, bool lowerToUpper, double parameter, Vector vector)
            {
                mpStartVertexIndex = startVertexIndex;
                mpParameter = parameter;
                mpLowerToUpper = lowerToUpper;
                mpCoordinate = vector;
            }
            /// <summary>
            /// Index of the vertex where the crossed edge begins. It is writable because the
            /// recursive cuts renumber it after vertices are removed and inserted.
            /// </summary>
            public int StartVertexIndex
            {
                get { return mpStartVertexIndex; }
                set { mpStartVertexIndex = value; }
            }
            public bool IsLowerToUpper
            {
                get { return mpLowerToUpper; }
            }
            public double Parameter
            {
                get { return mpParameter; }
            }
            public Vector IntersectionCoordinate
            {
                get { return mpCoordinate; }
            }
        }

        /// <summary>
        /// Keeps a crossing list together with its ordering direction. The constructor sorts the
        /// given list itself, not a copy, so every holder of that list sees the new order. A null
        /// or empty list, or a null direction, is stored unsorted.
        /// </summary>
        private class IntersectionContainer
        {
            private List<Intersection> mpIntersections;
            private Vector mpDirection;

            public IntersectionContainer(List<Intersection> intersections, Vector direction)
            {
                mpIntersections = intersections;
                mpDirection = direction;
                if (null != intersections && intersections.Count > 0 && null != mpDirection)
                {
                    mpIntersections.Sort(new IntersectionComparer(direction));
                }
            }
            public List<Intersection> Intersections
            {
                get { return mpIntersections; }
            }
            public Vector Direction
            {
                get { return mpDirection; }
            }


            // 方向ベクトルに沿った位置で交点を比較する。
            private class IntersectionComparer : IComparer<Intersection>
            {
                private Vector mpDirection;

                public IntersectionComparer(Vector direction)
                {
                    mpDirection = direction;
                }
                /// <summary>
                /// Compares projections in ascending order. Ties return 0, and List.Sort is not
                /// stable, so coinciding crossings may end up in either order.
                /// </summary>
                public int Compare(Intersection x, Intersection y)
                {
                    var direction = mpDirection;
                    if (null == direction)
                    {
                        return 0;
                    }
                    double xInnerProduct = x.IntersectionCoordinate.X * direction.X + x.IntersectionCoordinate.Y * direction.Y + x.IntersectionCoordinate.Z * direction.Z;
                    double yInnerProduct = y.IntersectionCoordinate.X * direction.X + y.IntersectionCoordinate.Y * direction.Y + y.IntersectionCoordinate.Z * direction.Z;


                    if (xInnerProduct > yInnerProduct)
                    {
                        return 1;
                    }
                    else if (xInnerProduct < yInnerProduct)
                    {
                        return -1;
                    }

                    return 0;
                }
            }
        }

        // 面と切片のクラス
        private class FaceIntersectionsPair
        {
            /// <summary>
            /// The container holds the crossings still to be cut on this face; their
            /// StartVertexIndex values refer to this face's vertex list.
            /// </summary>
            private Face mpFace;
            private IntersectionContainer mpIntersectionContainer;

            public FaceIntersectionsPair(Face face, IntersectionContainer intersectionContainer)
            {
                mpFace = face;
                mpIntersectionContainer = intersectionContainer;
            }
            public Face Face
            {
                get { return mpFace; }
            }
            public IntersectionContainer IntersectionContainer
            {
                get { return mpIntersectionContainer; }
            }
        }

        // 面と切片の上下側別クラス
        private class DividedFacesAndIntersections
        {
            /// <summary>
            /// The recursive method always fills both lists; either may be empty.
            /// </summary>
            private List<FaceIntersectionsPair> mpUppers;
            private List<FaceIntersectionsPair> mpLowers;

            public DividedFacesAndIntersections(List<FaceIntersectionsPair> uppers, List<FaceIntersectionsPair> lowers)
            {
                mpUppers = uppers;
                mpLowers = lowers;
            }
            public List<FaceIntersectionsPair> Uppers
            {
                get { return mpUppers; }
            }
            public List<FaceIntersectionsPair> Lowers
            {
                get { return mpLowers; }
            }
        }


        //　頂点と切片のクラス
        private class VerticesIntersectionsPair
        {
            /// <summary>
            /// As with faces, the crossings in the container index into this outline's vertex list.
            /// </summary>
            private List<Vertex> mpVertices;
            private IntersectionContainer mpIntersectionContainer;

            public VerticesIntersectionsPair(List<Vertex> vertices, IntersectionContainer intersectionContainer)
            {
                mpVertices = vertices;
                mpIntersectionContainer = intersectionContainer;
            }
            public List<Vertex> Vertices
            {
                get { return mpVertices; }
            }
            public IntersectionContainer IntersectionContainer
            {
                get { return mpIntersectionContainer; }
            }
        }

        //　頂点と切片の上下側別クラス
        private class DividedVerticesAndIntersections
        {
            private List<VerticesIntersectionsPair> mpUppers;
            private List<VerticesIntersectionsPair> mpLowers;

            public DividedVerticesAndIntersections(List<VerticesIntersectionsPair> uppers, List<VerticesIntersectionsPair> lowers)
            {
                mpUppers = uppers;
                mpLowers = lowers;
            }
            public List<VerticesIntersectionsPair> Uppers
            {
                get { return mpUppers; }
            }
            public List<VerticesIntersectionsPair> Lowers
            {
                get { return mpLowers; }
            }
        }



        /// <summary>
        /// Cuts the face along the segment between the first two sorted crossings, then recurses on
        /// each piece with its remaining crossings. It returns null when fewer than two crossings
        /// remain or the pair starts on the same edge, which tells the caller to keep the piece as
        /// it is. upperHoles and lowerHoles are only passed on to CreateFace.
        /// </summary>
        private DividedFacesAndIntersections DivideFaceRecursively(FaceIntersectionsPair faceIntersectionsPair, List<List<Vertex>> upperHoles, List<List<Vertex>> lowerHoles)
        {

            // upperTextureCorrdinate is interpolated on the start crossing's edge and
            // lowerTextureCorrdinate on the end crossing's edge. Both stay null without
            // UvCoordinates.
            List<TextureCoordinate> textureCoordinates = null;
            TextureCoordinate upperTextureCorrdinate = null;
            TextureCoordinate lowerTextureCorrdinate = null;

            if (null == faceIntersectionsPair)
            {
                return null;
            }
            if (null == faceIntersectionsPair.Face)
            {
                return null;
            }
            // vertices is the face's own list. The two-piece branch below edits it in place, so
            // the input face's vertices change.
            List<Vertex> vertices = faceIntersectionsPair.Face.Vertices;
            if (null == vertices)
            {
                return null;
            }
            if (vertices.Count <= 0)
            {
                return null;
            }
            var intersectionContainer = faceIntersectionsPair.IntersectionContainer;
            if (null == intersectionContainer)
            {
                return null;
            }
            if (null == intersectionContainer.Intersections)
            {
                return null;
            }
            if (intersectionContainer.Intersections.Count < 2)
            {
                return null;
            }

            // Because the list is sorted along the direction, entries 0 and 1 are the first two
            // crossings along the cut line.
            Intersection startIntersection = intersectionContainer.Intersections[0];
            if (null == startIntersection)
            {
                return null;
            }

            Intersection endIntersection = intersectionContainer.Intersections[1];
            if (null == endIntersection)
            {
                return null;
            }

            int startVertexIndex = startIntersection.StartVertexIndex;
            int endVertexIndex = endIntersection.StartVertexIndex;
            // No cut can be made between two crossings on one edge. The pair is left in the list
            // and null is returned.
            if (startVertexIndex == endVertexIndex)
            {
                return null;
            }

            // The pair is swapped so that startVertexIndex < endVertexIndex; the slices and
            // renumbering below depend on that order.
            if (startVertexIndex > endVertexIndex)
            {
                Intersection tempIntersection = startIntersection;
                startIntersection = endIntersection;
                endIntersection = tempIntersection;
                int tempVertexIndex = startVertexIndex;
                startVertexIndex = endVertexIndex;
                endVertexIndex = tempVertexIndex;
            }

            // The pair is removed from the shared sorted list before the cut, so deeper calls see
            // only crossings not yet used.
            intersectionContainer.Intersections.RemoveAt(0);
            intersectionContainer.Intersections.RemoveAt(0);


            // Texture handling runs only when the material chain down to UvCoordinates is present.
            // Otherwise textureCoordinates stays null and the cut is purely geometric.
            if ((null != faceIntersectionsPair.Face.Material &&
                    null != faceIntersectionsPair.Face.Material.Texture)&& 
                    null != faceIntersectionsPair.Face.Material.Texture.UvCoordinates )

            {
                textureCoordinates = faceIntersectionsPair.Face.Material.Texture.UvCoordinates;

                if (null != textureCoordinates)
                {
                    // Each UV is interpolated between the edge's start vertex and the next vertex,
                    // and only when the list holds both indices.
                    if (textureCoordinates.Count > startVertexIndex &&
                        textureCoordinates.Count > (startVertexIndex + 1) % faceIntersectionsPair.Face.Vertices.Count)
                    {
                        upperTextureCorrdinate = GetTextureCoordinate(textureCoordinates[startVertexIndex],
                                                                      textureCoordinates[(startVertexIndex + 1) % faceIntersectionsPair.Face.Vertices.Count],
                                                                      startIntersection.Parameter);
                    }
                    if (textureCoordinates.Count > endVertexIndex &&
                        textureCoordinates.Count > (endVertexIndex + 1) % faceIntersectionsPair.Face.Vertices.Count)
                    {
                        lowerTextureCorrdinate = GetTextureCoordinate(textureCoordinates[endVertexIndex],
                                                                      textureCoordinates[(endVertexIndex + 1) % faceIntersectionsPair.Face.Vertices.Count],
                                                                      endIntersection.Parameter);
                    }
                }
            }

            FaceIntersectionsPair upperFaceIntersectionsPair = null;
            FaceIntersectionsPair lowerFaceIntersectionsPair = null;

            // Both crossings go the same way, so no second polygon is made. A single ring of Count
            // + 4 vertices is built and filed on one side. Example with 6 vertices, start 1 and
            // end 3: v2, v3, E, S, then v1, v0, v5, v4 walking backwards, then E, S again, where E
            // and S are the end and start crossing points.
            if (startIntersection.IsLowerToUpper == endIntersection.IsLowerToUpper)
            {
                List<Vertex> newVertices = new List<Vertex>();

                for (int index = startVertexIndex + 1; index <= endVertexIndex; ++index)
                {
                    newVertices.Add(vertices[index]);
                }
                // Crossing UVs are inserted into the face's own UvCoordinates list at the index
                // their point takes in newVertices. This happens only when that index does not
                // exceed the list's length, so Insert at most appends.
                if (null != textureCoordinates &&
                    null != lowerTextureCorrdinate &&
                    newVertices.Count <= textureCoordinates.Count)
                {
                    textureCoordinates.Insert(newVertices.Count,
                                                new TextureCoordinate(lowerTextureCorrdinate));
                }
                newVertices.Add(new Vertex(endIntersection.IntersectionCoordinate.X, endIntersection.IntersectionCoordinate.Y, endIntersection.IntersectionCoordinate.Z));
                if (null != textureCoordinates &&
                    null != upperTextureCorrdinate &&
                    newVertices.Count <= textureCoordinates.Count)
                {
                    textureCoordinates.Insert(newVertices.Count,
                                                new TextureCoordinate(upperTextureCorrdinate));
                }
                newVertices.Add(new Vertex(startIntersection.IntersectionCoordinate.X, startIntersection.IntersectionCoordinate.Y, startIntersection.IntersectionCoordinate.Z));

                // remained = Count − (end − start) vertices lie outside the copied range. Starting
                // at index start + Count and stepping down, the modulo yields start, start − 1,
                // and so on back to end + 1.
                int remained = (vertices.Count + (startVertexIndex - endVertexIndex));
                if (remained > 0)
                {
                    for (int index = remained + endVertexIndex; remained > 0; --index, --remained)
                    {
                        newVertices.Add(vertices[index % vertices.Count]);
                    }
                }
                if (null != textureCoordinates
                    && null != lowerTextureCorrdinate
                    && newVertices.Count <= textureCoordinates.Count)
                {
                    textureCoordinates.Insert(newVertices.Count,
                                                new TextureCoordinate(lowerTextureCorrdinate));
                }
                newVertices.Add(new Vertex(endIntersection.IntersectionCoordinate.X, endIntersection.IntersectionCoordinate.Y, endIntersection.IntersectionCoordinate.Z));

                if (null != textureCoordinates
                    && null != upperTextureCorrdinate
                    && newVertices.Count <= textureCoordinates.Count)
                {
                    textureCoordinates.Insert(newVertices.Count,
                                                new TextureCoordinate(upperTextureCorrdinate));
                }
                newVertices.Add(new Vertex(startIntersection.IntersectionCoordinate.X, startIntersection.IntersectionCoordinate.Y, startIntersection.IntersectionCoordinate.Z));

                // The whole ring goes to the side given by the start crossing's direction and
                // keeps this container with its remaining crossings.
                if (startIntersection.IsLowerToUpper)
                {
                    upperFaceIntersectionsPair = new FaceIntersectionsPair(CreateFace(faceIntersectionsPair.Face, newVertices, upperHoles, textureCoordinates)
                                                                           , intersectionContainer);
                }
                else
                {
                    lowerFaceIntersectionsPair = new FaceIntersectionsPair(CreateFace(faceIntersectionsPair.Face, newVertices, lowerHoles, textureCoordinates)
                                                                           , intersectionContainer);
                }
            }
            else
            {
                // The crossings go opposite ways, so the face is cut in two. The cut-off piece is
                // vertices start+1 through end followed by E and S; the remainder is the original
                // list with that range replaced by S and E.
                List<Intersection> newIntersections = new List<Intersection>();
                List<TextureCoordinate> newTextureCoordinates = new List<TextureCoordinate>();
                int intersectionCount = intersectionContainer.Intersections.Count;
                for (int index = 0; index < intersectionCount; ++index)
                {
                    Intersection intersection = intersectionContainer.Intersections[index];
                    // Crossings on edges start+1 through end lie on the cut-off piece and move to
                    // its own list. The index steps back after each RemoveAt so that no entry is
                    // skipped.
                    if (intersection.StartVertexIndex > startVertexIndex &&
                        intersection.StartVertexIndex <= endVertexIndex)
                    {
                        newIntersections.Add(intersection);
                        intersectionContainer.Intersections.RemoveAt(index);
                        --index;
                        --intersectionCount;
                    }
                }
                // The remainder loses end − start vertices and gains 2, so crossings on later
                // edges shift down by end − start − 2. Example with 6 vertices, start 1 and end 3:
                // the remainder is v0, v1, S, E, v4, v5, so edge 4 keeps index 4 (offset 0).
                int vertexIndexOffset = (endVertexIndex - startVertexIndex);
                vertexIndexOffset -= 2;
                foreach (Intersection intersection in intersectionContainer.Intersections)
                {
                    if (null == intersection)
                    {
                        continue;
                    }

                    if (intersection.StartVertexIndex > endVertexIndex)
                    {
                        intersection.StartVertexIndex = intersection.StartVertexIndex - vertexIndexOffset;
                    }
                }
                // Moved crossings are renumbered relative to newVertices, which begins at vertex
                // start + 1. In the same example, edge 2 becomes 0.
                vertexIndexOffset = startVertexIndex + 1;
                foreach (Intersection intersection in newIntersections)
                {
                    if (null == intersection)
                    {
                        continue;
                    }

                    intersection.StartVertexIndex = intersection.StartVertexIndex - vertexIndexOffset;
                }

                // GetRange makes a new list holding the same Vertex objects, so the edits to
                // vertices below do not change newVertices.
                List<Vertex> newVertices = vertices.GetRange(startVertexIndex + 1, (endVertexIndex - startVertexIndex));
                newVertices.Add(new Vertex(endIntersection.IntersectionCoordinate.X,
                                            endIntersection.IntersectionCoordinate.Y,
                                            endIntersection.IntersectionCoordinate.Z));
                newVertices.Add(new Vertex(startIntersection.IntersectionCoordinate.X,
                                            startIntersection.IntersectionCoordinate.Y,
                                            startIntersection.IntersectionCoordinate.Z));
                vertices.RemoveRange(startVertexIndex + 1, (endVertexIndex - startVertexIndex));
                // Inserting E and then S at the same index leaves the order S, E after v_start,
                // closing the remainder across the cut.
                vertices.Insert(startVertexIndex + 1,
                                new Vertex(endIntersection.IntersectionCoordinate.X,
                                            endIntersection.IntersectionCoordinate.Y,
                                            endIntersection.IntersectionCoordinate.Z));
                vertices.Insert(startVertexIndex + 1,
                                new Vertex(startIntersection.IntersectionCoordinate.X,
                                            startIntersection.IntersectionCoordinate.Y,
                                            startIntersection.IntersectionCoordinate.Z));

                // UVs follow the same cut. The slice for start+1 through end moves to
                // newTextureCoordinates, or everything after start if the list is shorter. That
                // list then receives the end and start UVs to match E, S. The face's list receives
                // them at start+1 in the order start, end to match S, E.
                if (null != textureCoordinates &&
                    textureCoordinates.Count > startVertexIndex + 1)
                {
                    if (textureCoordinates.Count > endVertexIndex)
                    {
                        newTextureCoordinates = textureCoordinates.GetRange(startVertexIndex + 1, (endVertexIndex - startVertexIndex));
                        textureCoordinates.RemoveRange(startVertexIndex + 1, (endVertexIndex - startVertexIndex));
                    }
                    else
                    {
                        // removeIndex is −1 − start, so the count taken is Count − start − 1,
                        // which is every entry after index start.
                        int removeIndex = -1 - startVertexIndex;
                        newTextureCoordinates = textureCoordinates.GetRange(startVertexIndex + 1, (textureCoordinates.Count + removeIndex));
                        textureCoordinates.RemoveRange(startVertexIndex + 1, (textureCoordinates.Count + removeIndex));
                    }
                    newTextureCoordinates.Add(new TextureCoordinate(lowerTextureCorrdinate));
                    newTextureCoordinates.Add(new TextureCoordinate(upperTextureCorrdinate));

                    textureCoordinates.Insert(startVertexIndex + 1,
                                                new TextureCoordinate(lowerTextureCorrdinate));
                    textureCoordinates.Insert(startVertexIndex + 1,
                                                new TextureCoordinate(upperTextureCorrdinate));
                }


                // A lower-to-upper start crossing puts the cut-off piece in Uppers and the
                // remainder in Lowers; otherwise the assignment is reversed. The cut-off piece
                // gets a new container sorted along the same direction, and the remainder keeps
                // this one.
                if (startIntersection.IsLowerToUpper)
                {
                    upperFaceIntersectionsPair = new FaceIntersectionsPair(CreateFace(faceIntersectionsPair.Face, newVertices, upperHoles, newTextureCoordinates),
                                                                                new IntersectionContainer(newIntersections, intersectionContainer.Direction));
                    lowerFaceIntersectionsPair = new FaceIntersectionsPair(CreateFace(faceIntersectionsPair.Face, vertices, lowerHoles, textureCoordinates),
                                                                                intersectionContainer);
                }
                else
                {
                    upperFaceIntersectionsPair = new FaceIntersectionsPair(CreateFace(faceIntersectionsPair.Face, vertices, upperHoles, textureCoordinates),
                                                                                intersectionContainer);
                    lowerFaceIntersectionsPair = new FaceIntersectionsPair(CreateFace(faceIntersectionsPair.Face, newVertices, lowerHoles, newTextureCoordinates),
                                                                                new IntersectionContainer(newIntersections,
                                                                                                        intersectionContainer.Direction));

                }
            }

            // Each piece is cut again. A null result means the piece has no usable pair left and
            // is kept whole. Otherwise the deeper Uppers and Lowers are merged into this level's
            // lists, whichever piece they came from.
            List<FaceIntersectionsPair> uppers = new List<FaceIntersectionsPair>();
            List<FaceIntersectionsPair> lowers = new List<FaceIntersectionsPair>();
            if (null != upperFaceIntersectionsPair)
            {
                var dividedFaceAndIntersections = DivideFaceRecursively(upperFaceIntersectionsPair, upperHoles, lowerHoles);
                if (null == dividedFaceAndIntersections)
                {
                    uppers.Add(upperFaceIntersectionsPair);
                }
                else
                {
                    if (null != dividedFaceAndIntersections.Uppers)
                    {

                        uppers.AddRange(dividedFaceAndIntersections.Uppers);
                    }
                    if (null != dividedFaceAndIntersections.Lowers)
                    {
                        lowers.AddRange(dividedFaceAndIntersections.Lowers);
                    }
                }
            }
            if (null != lowerFaceIntersectionsPair)
            {
                var dividedFaceAndIntersections = DivideFaceRecursively(lowerFaceIntersectionsPair, upperHoles, lowerHoles);
                if (null == dividedFaceAndIntersections)
                {
                    lowers.Add(lowerFaceIntersectionsPair);
                }
                else
                {
                    if (null != dividedFaceAndIntersections.Uppers)
                    {
                        uppers.AddRange(dividedFaceAndIntersections.Uppers);
                    }
                    if (null != dividedFaceAndIntersections.Lowers)
                    {
                        lowers.AddRange(dividedFaceAndIntersections.Lowers);
                    }
                }
            }
            // Both lists are non-null here, though either may be empty.
            return new DividedFacesAndIntersections(uppers, lowers);
        }


        // 穴あき面に交わる交線で穴を分断する。
        private DividedVerticesAndIntersections DivideVerticesRecursively(VerticesIntersectionsPair verticesIntersectionsPair)
        {
            // Applies the same cutting scheme as DivideFaceRecursively to a bare hole outline,
            // without texture coordinates or holes. It returns null under the same conditions and
            // before removing any crossing, and the two-piece branch edits the passed vertex list
            // in place.
            if (null == verticesIntersectionsPair)
            {
                return null;
            }
            List<Vertex> vertices = verticesIntersectionsPair.Vertices;
            if (null == vertices)
            {
                return null;
            }
            if (vertices.Count <= 0)
            {
                return null;
            }
            var intersectionContainer = verticesIntersectionsPair.IntersectionContainer;
            if (null == intersectionContainer)
            {
                return null;
            }
            if (null == intersectionContainer.Intersections)
            {
                return null;
            }
            if (intersectionContainer.Intersections.Count < 2)
            {
                return null;
            }

            Intersection startIntersection = intersectionContainer.Intersections[0];
            if (null == startIntersection)
            {
                return null;
            }

            Intersection endIntersection = intersectionContainer.Intersections[1];
            if (null == endIntersection)
            {
                return null;
            }

            int startVertexIndex = startIntersection.StartVertexIndex;
            int endVertexIndex = endIntersection.StartVertexIndex;
            if (startVertexIndex == endVertexIndex)
            {
                return null;
            }

            if (startVertexIndex > endVertexIndex)
            {
                Intersection tempIntersection = startIntersection;
                startIntersection = endIntersection;
                endIntersection = tempIntersection;
                int tempVertexIndex = startVertexIndex;
                startVertexIndex = endVertexIndex;
                endVertexIndex = tempVertexIndex;
            }

            intersectionContainer.Intersections.RemoveAt(0);
            intersectionContainer.Intersections.RemoveAt(0);

            VerticesIntersectionsPair upperVerticesIntersectionsPair = null;
            VerticesIntersectionsPair lowerVerticesIntersectionsPair = null;

            // A same-direction pair gives one ring of Count + 4 vertices, built as in
            // DivideFaceRecursively and filed by the start crossing's direction.
            if (startIntersection.IsLowerToUpper == endIntersection.IsLowerToUpper)
            {
                List<Vertex> newVertices = new List<Vertex>();

                for (int index = startVertexIndex + 1; index <= endVertexIndex; ++index)
                {
                    newVertices.Add(vertices[index]);
                }
                newVertices.Add(new Vertex(endIntersection.IntersectionCoordinate.X, endIntersection.IntersectionCoordinate.Y, endIntersection.IntersectionCoordinate.Z));
                newVertices.Add(new Vertex(startIntersection.IntersectionCoordinate.X, startIntersection.IntersectionCoordinate.Y, startIntersection.IntersectionCoordinate.Z));

                int remained = (vertices.Count + (startVertexIndex - endVertexIndex));
                if (remained > 0)
                {
                    for (int index = remained + endVertexIndex; remained > 0; --index, --remained)
                    {
                        newVertices.Add(vertices[index % vertices.Count]);
                    }
                }
                newVertices.Add(new Vertex(endIntersection.IntersectionCoordinate.X, endIntersection.IntersectionCoordinate.Y, endIntersection.IntersectionCoordinate.Z));
                newVertices.Add(new Vertex(startIntersection.IntersectionCoordinate.X, startIntersection.IntersectionCoordinate.Y, startIntersection.IntersectionCoordinate.Z));

                if (startIntersection.IsLowerToUpper)
                {
                    upperVerticesIntersectionsPair = new VerticesIntersectionsPair(newVertices, intersectionContainer);
                }
                else
                {
                    lowerVerticesIntersectionsPair = new VerticesIntersectionsPair(newVertices, intersectionContainer);
                }
            }
            else
            {
                // Opposite directions split the outline into the slice start+1 through end plus E,
                // S, and the remainder with S, E in place of the slice. Crossings are renumbered
                // as in DivideFaceRecursively: with 6 vertices, start 1 and end 3, edge 4 stays 4
                // and edge 2 becomes 0.
                List<Intersection> newIntersections = new List<Intersection>();
                int intersectionCount = intersectionContainer.Intersections.Count;
                for (int index = 0; index < intersectionCount; ++index)
                {
                    Intersection intersection = intersectionContainer.Intersections[index];
                    if (intersection.StartVertexIndex > startVertexIndex &&
                        intersection.StartVertexIndex <= endVertexIndex)
                    {
                        newIntersections.Add(intersection);
                        intersectionContainer.Intersections.RemoveAt(index);
                        --index;
                        --intersectionCount;
                    }
                }
                int vertexIndexOffset = (endVertexIndex - startVertexIndex);
                vertexIndexOffset -= 2;
                foreach (Intersection intersection in intersectionContainer.Intersections)
                {
                    if (null == intersection)
                    {
                        continue;
                    }

                    if (intersection.StartVertexIndex > endVertexIndex)
                    {
                        intersection.StartVertexIndex = intersection.StartVertexIndex - vertexIndexOffset;
                    }
                }
                vertexIndexOffset = startVertexIndex + 1;
                foreach (Intersection intersection in newIntersections)
                {
                    if (null == intersection)
                    {
                        continue;
                    }

                    intersection.StartVertexIndex = intersection.StartVertexIndex - vertexIndexOffset;
                }

                List<Vertex> newVertices = vertices.GetRange(startVertexIndex + 1, (endVertexIndex - startVertexIndex));

                newVertices.Add(new Vertex(endIntersection.IntersectionCoordinate.X, endIntersection.IntersectionCoordinate.Y, endIntersection.IntersectionCoordinate.Z));
                newVertices.Add(new Vertex(startIntersection.IntersectionCoordinate.X, startIntersection.IntersectionCoordinate.Y, startIntersection.IntersectionCoordinate.Z));
                vertices.RemoveRange(startVertexIndex + 1, (endVertexIndex - startVertexIndex));
                vertices.Insert(startVertexIndex + 1, new Vertex(endIntersection.IntersectionCoordinate.X, endIntersection.IntersectionCoordinate.Y, endIntersection.IntersectionCoordinate.Z));
                vertices.Insert(startVertexIndex + 1, new Vertex(startIntersection.IntersectionCoordinate.X, startIntersection.IntersectionCoordinate.Y, startIntersection.IntersectionCoordinate.Z));


                // The cut-off piece goes to Uppers when the start crossing is lower-to-upper,
                // otherwise to Lowers, with the remainder on the other side.
                if (startIntersection.IsLowerToUpper)
                {
                    upperVerticesIntersectionsPair = new VerticesIntersectionsPair(newVertices, new IntersectionContainer(newIntersections, intersectionContainer.Direction));
                    lowerVerticesIntersectionsPair = new VerticesIntersectionsPair(vertices, intersectionContainer);
                }
                else
                {
                    upperVerticesIntersectionsPair = new VerticesIntersectionsPair(vertices, intersectionContainer);
                    lowerVerticesIntersectionsPair = new VerticesIntersectionsPair(newVertices, new IntersectionContainer(newIntersections, intersectionContainer.Direction));
                }
            }

            // Pieces that cannot be cut further are kept as they are; results of deeper cuts are
            // merged regardless of which piece they came from.
            List<VerticesIntersectionsPair> uppers = new List<VerticesIntersectionsPair>();
            List<VerticesIntersectionsPair> lowers = new List<VerticesIntersectionsPair>();
            if (null != upperVerticesIntersectionsPair)
            {
                var dividedVerticesAndIntersections = DivideVerticesRecursively(upperVerticesIntersectionsPair);
                if (null == dividedVerticesAndIntersections)
                {
                    uppers.Add(upperVerticesIntersectionsPair);
                }
                else
                {
                    if (null != dividedVerticesAndIntersections.Uppers)
                    {
                        uppers.AddRange(dividedVerticesAndIntersections.Uppers);
                    }
                    if (null != dividedVerticesAndIntersections.Lowers)
                    {
                        lowers.AddRange(dividedVerticesAndIntersections.Lowers);
                    }
                }
            }
            if (null != lowerVerticesIntersectionsPair)
            {
                var dividedVerticesAndIntersections = DivideVerticesRecursively(lowerVerticesIntersectionsPair);
                if (null == dividedVerticesAndIntersections)
                {
                    lowers.Add(lowerVerticesIntersectionsPair);
                }
                else
                {
                    if (null != dividedVerticesAndIntersections.Uppers)
                    {
                        uppers.AddRange(dividedVerticesAndIntersections.Uppers);
                    }
                    if (null != dividedVerticesAndIntersections.Lowers)
                    {
                        lowers.AddRange(dividedVerticesAndIntersections.Lowers);
                    }
                }
            }
            return new DividedVerticesAndIntersections(uppers, lowers);
        }

        /// <summary>
        /// Interpolates U and V linearly by the edge fraction parameterT. Example: U from 0.2 to
        /// 0.6 at T = 0.25 gives 0.3. Returns null if either end is missing.
        /// </summary>
        private TextureCoordinate GetTextureCoordinate(TextureCoordinate start, TextureCoordinate end, double parameterT)
        {
            if (null != start && null != end)
            {
                return new TextureCoordinate((end.U - start.U) * parameterT + start.U,
                                              (end.V - start.V) * parameterT + start.V);
            }
            return null;
        }
    }
}

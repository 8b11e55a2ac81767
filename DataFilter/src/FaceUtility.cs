/*
 * Two static helpers for polygon geometry that skip null vertex entries wherever they look.
 * GetNormalVector builds an unnormalized normal from the first well-spread, non-collinear triple
 * of vertices, and reverses it when it disagrees with the winding of the whole vertex list.
 * FlattenFace builds a unit normal from vertex 0 and the first usable pair after it, then projects
 * the other outer and hole vertices onto that plane in place. They share no state, and FlattenFace
 * does not call GetNormalVector.
 */
using System;
using System.Collections.Generic;

namespace DataFilter
{
    public class FaceUtility
    {
        /// <summary>
        /// Returns (vi - vj) x (vk - vj) for the first index triple j &lt; i &lt; k whose points
        /// are pairwise more than 1E-6 apart (squared 1E-12) and whose product has a squared length
        /// above 1E-12. Its length is twice that triangle's area, not 1. A null list or fewer than
        /// three entries returns (0, 0, 0).
        /// </summary>
        public static Vector GetNormalVector(List<Vertex> vertices)
        {
            Vertex vertex1;
            Vertex vertex2;
            Vertex vertex3;
            double u1;
            double v1;
            double w1;
            double nx = 0;
            double ny = 0;
            double nz = 0;
            double s;
            int index = 0;
            
            // U keeps the first edge vi - vj while the innermost loop tries third points against
            // it.
            Vector U = new Vector();

            if (null == vertices)
            {
                return new Vector(0, 0, 0);
            }
            if (vertices.Count < 3)
            {
                return new Vector(0.0, 0.0, 0.0);
            }

            for(int j = 0; j < vertices.Count; j++)
            {
                vertex2 = vertices[j];
                if (null == vertex2)
                {
                    continue;
                }
                for(int i = j + 1; i < vertices.Count; i++)
                {
                    vertex1 = vertices[i];
                    if(null == vertex1)
                    {
                        continue;
                    }
                    u1 = vertex1.X - vertex2.X;
                    v1 = vertex1.Y - vertex2.Y;
                    w1 = vertex1.Z - vertex2.Z;
                    // vi coincides with vj, so this i cannot form an edge.
                    if (v1 * v1 + u1 * u1 + w1 * w1 <= 1E-12)
                    {
                        continue;
                    }
                    U.X = u1;
                    U.Y = v1;
                    U.Z = w1;
                    for(int k = i + 1; k < vertices.Count; k++)
                    {
                        vertex3 = vertices[k];
                        if(null == vertex3)
                        {
                            continue;
                        }
                        // The third point must also stand apart from both vi and vj; after these
                        // checks (u1, v1, w1) holds vk - vj, the second edge of the product.
                        u1 = vertex3.X - vertex1.X;
                        v1 = vertex3.Y - vertex1.Y;
                        w1 = vertex3.Z - vertex1.Z;
                        if (v1 * v1 + u1 * u1 + w1 * w1 <= 1E-12)
                        {
                            continue;
                        }
                        u1 = vertex3.X - vertices[j].X;
                        v1 = vertex3.Y - vertices[j].Y;
                        w1 = vertex3.Z - vertices[j].Z;
                        if (v1 * v1 + u1 * u1 + w1 * w1 <= 1E-12)
                        {
                            continue;
                        }
                        // Cross product U x (vk - vj). These assignments run before the test
                        // below, so if no triple ever passes, the result is the last near-zero
                        // product computed, or (0, 0, 0) if none was computed.
                        nx = U.Y * w1 - U.Z * v1;
                        ny = U.Z * u1 - U.X * w1;
                        nz = U.X * v1 - U.Y * u1;
                        if (ny * ny + nx * nx + nz * nz <= 1E-12)
                        {
                            continue;
                        }
                        // Setting all three counters to Count ends every loop at once and keeps
                        // this triple's normal.
                        i = vertices.Count;
                        j = vertices.Count;
                        k = vertices.Count;
                    }
                }
            }
            // s sums, over each edge P to Q with midpoint M and delta d, the value M.y*d.z*nx +
            // M.z*d.x*ny + M.x*d.y*nz. This is n dotted with the polygon's area vector taken in
            // list order.
            s = 0;
            index = 0;
            // Like the search above, this loop skips null entries; each edge runs to the next
            // non-null vertex.
            if (index < vertices.Count)
            {
                do
                {
                    if (null == vertices[index])
                    {
                        index = index + 1;
                        continue;
                    }
                    // The modulo wraps the last vertex back to the first; the while always stops
                    // because vertices[index] itself is non-null.
                    int next = (index + 1) % vertices.Count;
                    while (null == vertices[next])
                    {
                        next = (next + 1) % vertices.Count;
                    }
                    u1 = vertices[next].X - vertices[index].X;
                    v1 = vertices[next].Y - vertices[index].Y;
                    w1 = vertices[next].Z - vertices[index].Z;
                    // Example: the square (0,0,0), (1,0,0), (1,1,0), (0,1,0) gives n = (0,0,1).
                    // Only the edge (1,0,0) to (1,1,0) adds, with M.x = 1 and d.y = 1, so s = 1
                    // and n is kept. Listing the square in reverse gives n = (0,0,-1) and s =
                    // (-1)(-1) = 1, so each order gets its right-hand-rule normal.
                    s = ((vertices[index].Y + v1 * 0.5) *
                       (w1 * nx) + (vertices[index].Z + w1 * 0.5) *
                       (u1 * ny) +
                       (vertices[index].X + u1 * 0.5) * (v1 * nz) +
                       s);
                    index = index + 1;
                } while (index < vertices.Count);
                // A negative s means the chosen triangle winds opposite to the whole list, which
                // can happen on a concave outline, so the normal is reversed.
                if (s < 0)
                {
                    return (new Vector(-nx, -ny, -nz));
                }
            }

            return (new Vector(nx, ny, nz));
        }

        /// <summary>
        /// Projects the face onto the plane through Vertices[0], using the unit normal of the first
        /// usable pair of later vertices. List entries are replaced with new Vertex objects, so
        /// every holder of these lists sees the result. Vertices[0] is the plane origin and must be
        /// non-null. Nothing changes when no pair spans a plane, as with collinear points or fewer
        /// than three vertices.
        /// </summary>
        public static void FlattenFace(Face face)
        {
            if (null != face)
            {
                if (null != face.Vertices)
                {
                    if (face.Vertices.Count > 0)
                    {                        
                        Vertex origin = face.Vertices[0];
                        Vector planeNormal = null;
                        Vertex vertex;
                        Vertex vertex1;
                        Vertex vertex2;
                        Vertex vertex3;
                        int index2;
                        int from;
                        Vector start = new Vector();
                        Vector end = new Vector();
                        Vector normal = new Vector();
                        int index1;
                        int index;
                        int hole;
                        List<Vertex> hole2;
                        List<Vertex> hole1;
                        int offset;
                        int vertexIndex;
                        double u1;
                        double v1;
                        double u2;
                        double v2;
                        
                        vertexIndex = 0;
                        offset = 0;

                        start.X = 0.0;
                        start.Y = 0.0;
                        start.Z = 0.0;

                        // calculate the plane normal
                        index2 = 1;
                        // Tries pairs index2 < from, both past vertex 0, with start = v[index2] -
                        // origin and end = v[from] - origin. It stops at the first pair whose
                        // cross product is not near zero.
                        if (1 < face.Vertices.Count)
                        {
                            do
                            {
                                vertex3 = face.Vertices[index2];
                                if (null == vertex3)
                                {
                                    index2 = index2 + 1;
                                    continue;
                                }
                                start.X = vertex3.X - origin.X;
                                start.Y = vertex3.Y - origin.Y;
                                start.Z = vertex3.Z - origin.Z;
                                from = index2 + 1;
                                if (from < face.Vertices.Count)
                                {
                                    do
                                    {
                                        vertex3 = face.Vertices[from];
                                        if (null == vertex3)
                                        {
                                            from = from + 1;
                                            continue;
                                        }
                                        end.X = vertex3.X - origin.X;
                                        end.Y = vertex3.Y - origin.Y;
                                        end.Z = vertex3.Z - origin.Z;
                                        // The cross product start x end is spread across odd
                                        // slots: v2 ends as its X component and normal.Y and
                                        // normal.Z as its Y and Z, while normal.X only holds end.X
                                        // as scratch.
                                        u2 = end.Z;
                                        v2 = end.Y;
                                        u1 = start.Z;
                                        v1 = start.Y;
                                        v2 = v1 * u2 - u1 * v2;
                                        normal.X = end.X;
                                        normal.Y = u1 * normal.X - start.X * u2;
                                        normal.Z = start.X * end.Y - normal.X * v1;
                                        double planeSize = (normal.Z * normal.Z + v2 * v2 + normal.Y * normal.Y);
                                        // A squared length above 1E-12 (a length above 1E-6)
                                        // accepts the pair, and dividing by the length gives a
                                        // unit normal. Example: origin (0,0,0), start (1,0,0) and
                                        // end (0,1,0) give (0,0,1).
                                        if (planeSize > 1E-12)
                                        {
                                            double planeVectorLength = System.Math.Sqrt(planeSize);
                                            planeNormal = new Vector(v2 / planeVectorLength, normal.Y / planeVectorLength, normal.Z / planeVectorLength);
                                            // offset and vertexIndex record the two vertices that
                                            // span the plane. They already lie on it, so the
                                            // projection loops skip them, just as they skip vertex
                                            // 0. Setting both counters to Count ends both loops.
                                            offset = index2;
                                            vertexIndex = from;
                                            index2 = face.Vertices.Count;
                                            from = face.Vertices.Count;
                                        }
                                        from = from + 1;
                                    } while (from < face.Vertices.Count);
                                }
                                index2 = index2 + 1;
                            } while (index2 < face.Vertices.Count);
                        }


                        // planeNormal stays null when no pair qualified, which leaves the outer
                        // vertices and holes untouched.
                        if(null != planeNormal)
                        {   

                            // With exactly three vertices, all of them span the plane, so only the
                            // holes move. Otherwise the three loops cover indices 1 to offset-1,
                            // offset+1 to vertexIndex-1, and vertexIndex+1 to the end.
                            if (face.Vertices.Count > 3)
                            {
                                
                                index1 = 1;
                                if (1 < offset)
                                {
                                    do
                                    {                                     
                                        vertex = face.Vertices[index1];
                                        if (null != vertex)
                                        {
                                            // Here v2, u2 and u1 are the unit normal's X, Y and Z,
                                            // and v1 is the vertex's signed distance from the
                                            // plane; subtracting normal times distance drops the
                                            // vertex onto the plane. Example: normal (0,0,1),
                                            // origin (0,0,0) and vertex (1,1,0.2) give a distance
                                            // of 0.2 and the new vertex (1,1,0).
                                            v2 = planeNormal.X;
                                            u2 = planeNormal.Y;
                                            u1 = planeNormal.Z;
                                            v1 = (u2 * (vertex.Y - origin.Y) + 
                                                        (vertex.X - origin.X) * v2 + 
                                                        (vertex.Z - origin.Z) * u1);
                                            // Vertex has no setters, so the list entry is
                                            // replaced; null entries are left in place.
                                            face.Vertices[index1] = new Vertex(vertex.X - v2 * v1, 
                                                                               vertex.Y - u2 * v1, 
                                                                               vertex.Z - u1 * v1);
                                        }
                                        index1= index1 + 1;
                                    } while (index1 < offset);
                                }
                                // Vertices strictly between the two that span the plane are
                                // projected the same way.
                                index2 = offset + 1;
                                if (index2 < vertexIndex)
                                {
                                    do
                                    {
                                        vertex2 = face.Vertices[index2];
                                        if (null != vertex2)
                                        {
                                            v2 = planeNormal.X;
                                            u2 = planeNormal.Y;
                                            u1 = planeNormal.Z;
                                            v1 = (
                                                (vertex2.Y - origin.Y) * u2 +
                                                (vertex2.X - origin.X) * v2 +
                                                (vertex2.Z - origin.Z) * u1
                                                );
                                            face.Vertices[index2] = new Vertex(vertex2.X - v2 * v1,
                                                                               vertex2.Y - u2 * v1,
                                                                               vertex2.Z - u1 * v1);
                                        }
                                        index2 = index2 + 1;
                                    } while (index2 < vertexIndex);
                                }
                                // Everything after vertexIndex, up to the end of the outline.
                                hole = vertexIndex + 1;
                                if (hole < face.Vertices.Count)
                                {
                                    do
                                    {
                                        vertex1 = face.Vertices[hole];
                                        if (null != vertex1)
                                        {
                                            v2 = planeNormal.X;
                                            u2 = planeNormal.Y;
                                            u1 = planeNormal.Z;
                                            v1 = (
                                                (vertex1.Y - origin.Y) * u2 +
                                                (vertex1.X - origin.X) * v2 +
                                                (vertex1.Z - origin.Z) * u1
                                                );
                                            face.Vertices[hole] = new Vertex(vertex1.X - v2 * v1,
                                                                             vertex1.Y - u2 * v1,
                                                                             vertex1.Z - u1 * v1);
                                        }
                                        hole = hole + 1;
                                    } while (hole < face.Vertices.Count);
                                }
                            }


                            // Holes move whenever a normal exists, even for a three-vertex
                            // outline, using the same origin and normal; null hole lists and null
                            // hole vertices are passed over.
                            if (null != face.Holes)
                            {
                                foreach (List<Vertex> o in face.Holes)
                                {
                                    hole2 = o;
                                    if (null != hole2)
                                    {
                                        hole1 = hole2;
                                        index = 0;
                                        if (0 < hole1.Count)
                                        {
                                            do
                                            {
                                                vertex = hole1[index];
                                                if (null != vertex)
                                                {
                                                    v2 = planeNormal.X;
                                                    u2 = planeNormal.Y;
                                                    u1 = planeNormal.Z;
                                                    v1 = (
                                                        (vertex.Y - origin.Y) * u2 +
                                                        (vertex.X - origin.X) * v2 +
                                                        (vertex.Z - origin.Z) * u1
                                                            );
                                                    // Writing into hole1 by index does not disturb this
                                                    // foreach, which enumerates face.Holes rather than
                                                    // hole1.
                                                    hole1[index] = new Vertex(vertex.X - v2 * v1,
                                                                              vertex.Y - u2 * v1,
                                                                              vertex.Z - u1 * v1);
                                                }
                                                index = index + 1;
                                            } while (index < hole1.Count);
                                        }
                                    }
                                }
                            }   
                        }
                    }
                }
            }
        }
    }
}

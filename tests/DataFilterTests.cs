/*
 * Unit tests for the geometry filters, built from flat coordinate lists. They cut a wall with a
 * window at a horizontal plane, fold an opening that touches the outline into that outline, split
 * a face at a passage of no width, and fill in a missing texture coordinate from the others. Each
 * test builds its faces itself and checks only the shapes and values that come out.
 */
using System.Collections.Generic;
using System.Linq;
using DataFilter;
using Xunit;

namespace Tests
{
    public class DataFilterTests
    {
        /// <summary>
        /// Reads the numbers three at a time as x, y, z, so Loop(0,0,0, 6000,0,0) gives two
        /// vertices; a count not divisible by three runs past the end of the array.
        /// </summary>
        static List<Vertex> Loop(params double[] xyz)
        {
            List<Vertex> loop = new List<Vertex>();
            for (int i = 0; i < xyz.Length; i += 3)
            {
                loop.Add(new Vertex(xyz[i], xyz[i + 1], xyz[i + 2]));
            }
            return loop;
        }

        [Fact]
        public void WallWithWindowIsCutAtTheFloorPlane()
        {
            // A 6000 by 5000 wall in the XZ plane. Its window spans x 1000 to 2000 and z 2000 to
            // 3500, so the cut at 2800 passes through the window.
            Face wall = new Face(Loop(0, 0, 0, 6000, 0, 0, 6000, 0, 5000, 0, 0, 5000),
                new List<List<Vertex>> { Loop(1000, 0, 2000, 2000, 0, 2000, 2000, 0, 3500, 1000, 0, 3500) }, null, false, null);

            // The plane passes through height 2800 and faces up the Z axis, so parts above it land
            // in Uppers and parts below it in Lowers.
            DividedFaces divided = new FaceDivider(new Vector(0, 0, 2800), new Vector(0, 0, 1)).Divide(wall);

            Assert.NotEmpty(divided.Uppers);
            Assert.NotEmpty(divided.Lowers);
            // The 1e-6 margin lets through vertices that the cut put on the plane with rounding
            // error.
            Assert.All(divided.Uppers.SelectMany(f => f.Vertices), v => Assert.True(v.Z >= 2800 - 1e-6));
            Assert.All(divided.Lowers.SelectMany(f => f.Vertices), v => Assert.True(v.Z <= 2800 + 1e-6));
            // The top of the upper part and the bottom of the lower part must still match the
            // wall, 5000 and 0, to six decimal places.
            Assert.Equal(5000, divided.Uppers.SelectMany(f => f.Vertices).Max(v => v.Z), 6);
            Assert.Equal(0, divided.Lowers.SelectMany(f => f.Vertices).Min(v => v.Z), 6);
            // The window, cut too, leaves its opening in both parts.
            IEnumerable<Vertex> all = divided.Uppers.Concat(divided.Lowers).SelectMany(f => f.Vertices.Concat(f.Holes.SelectMany(h => h)));
            Assert.Contains(all, v => v.X == 1000 && v.Z == 3500);
            Assert.Contains(all, v => v.X == 2000 && v.Z == 2000);
        }

        [Fact]
        public void HoleTouchingTheOutlineIsCutIntoItAndInnerHoleStays()
        {
            // The door's opening starts at z = 0 on the wall's bottom edge, while the window at z
            // 900 to 1800 stays clear of the edges.
            Face withDoor = new Face(Loop(0, 0, 0, 4000, 0, 0, 4000, 0, 2400, 0, 0, 2400),
                new List<List<Vertex>> { Loop(1000, 0, 0, 2000, 0, 0, 2000, 0, 2000, 1000, 0, 2000) }, null, false, null);
            Face withWindow = new Face(Loop(0, 0, 0, 4000, 0, 0, 4000, 0, 2400, 0, 0, 2400),
                new List<List<Vertex>> { Loop(1000, 0, 900, 2000, 0, 900, 2000, 0, 1800, 1000, 0, 1800) }, null, false, null);
            List<Face> faces = new List<Face> { withDoor, withWindow };

            new NarrowPathRemover(0.01).MergeHolesIntoFaceVertices(faces);

            // The door's corners at z = 2000 become part of the outline and no hole is left, while
            // the enclosed window stays a hole and the outline keeps its four corners.
            Assert.Empty(faces[0].Holes);
            Assert.Contains(faces[0].Vertices, v => v.X == 1000 && v.Z == 2000);
            Assert.Contains(faces[0].Vertices, v => v.X == 2000 && v.Z == 2000);
            Assert.Single(faces[1].Holes);
            Assert.Equal(4, faces[1].Vertices.Count);
        }

        [Fact]
        public void ZeroWidthPassageSplitsTheFaceInTwo()
        {
            // Two squares joined by a passage of no width: x = 5 from y = 10 to y = 20, walked there and back.
            Face face = new Face(Loop(0, 0, 0, 10, 0, 0, 10, 10, 0, 5, 10, 0, 5, 20, 0, 8, 20, 0, 8, 30, 0, 2, 30, 0, 2, 20, 0, 5, 20, 0, 5, 10, 0, 0, 10, 0),
                null, null, false, null);
            List<Face> faces = new List<Face> { face };

            new NarrowPathRemover(0.01).RemoveNarrowPaths(faces);

            // The walk runs up the passage at x = 5 and back down it, so the result is two faces:
            // the lower square with y up to 10 and the upper square with y from 20.
            Assert.Equal(2, faces.Count);
            Assert.Contains(faces, f => f.Vertices.All(v => v.Y <= 10));
            Assert.Contains(faces, f => f.Vertices.All(v => v.Y >= 20));
        }

        [Fact]
        public void MissingTextureCoordinatesAreWorkedOutFromTheOthers()
        {
            // The vertices form a 1000 by 2000 rectangle at z = 500. Vertex 2 at (2000, 3000)
            // equals vertex 1 plus vertex 3 minus vertex 0, so its UV is (1,0) + (0,1) − (0,0) =
            // (1,1).
            List<TextureCoordinate> uvs = new List<TextureCoordinate> { new TextureCoordinate(0, 0), new TextureCoordinate(1, 0), null, new TextureCoordinate(0, 1) };
            Face face = new Face(Loop(1000, 1000, 500, 2000, 1000, 500, 2000, 3000, 500, 1000, 3000, 500), null,
                new MaterialContainer(null, new TextureContainer(uvs, "wood.jpg", null)), false, null);

            TextureCoordinateCalculator.SetTextureCoordinatesForAllVertices(face);

            // Both U and V are compared to nine decimal places.
            Assert.Equal(1, face.Material.Texture.UvCoordinates[2].U, 9);
            Assert.Equal(1, face.Material.Texture.UvCoordinates[2].V, 9);
        }
    }
}

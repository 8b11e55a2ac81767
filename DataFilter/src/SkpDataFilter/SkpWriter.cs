/*
 * Writes a tree of FaceGroups to a SketchUp model file. Write builds an empty model, lets
 * WriteGroup walk the tree, and saves the model with the stored path and version, even when the
 * tree is null. WriteGroup prepares each group's faces in a fixed order on a copied list:
 * FaceUtility.FlattenFace, then NarrowPathRemover.MergeHolesIntoFaceVertices, then
 * RemoveNarrowPaths, then a last UV fill. ToSketchUpFace and ToInches then turn each face into a
 * SketchUp face, dividing coordinates by 25.4. The list copy keeps the group's own face list
 * unchanged, but the Face objects in it are edited in place.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DataFilter;
using SketchUpSdk;

namespace SkpDataFilter
{
    partial class SkpWriter : I3dDataWriter
    {
        /// <summary>
        /// 25.4 mm per inch.
        /// </summary>
        static double MILIMETER_PER_INCH = 25.4;
        string mpFileName;
        int mFileVersion;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SkpWriter(string fileName, int version)
        {
            // The path is resolved to an absolute one here, so a later change of the working
            // directory does not move the output file.
            this.mpFileName = Path.GetFullPath(fileName);
            this.mFileVersion = version;
        }

        /// <summary>
        /// With no version given, the file version is 7.
        /// </summary>
        public SkpWriter(string fileName)
        {
            this.mpFileName = Path.GetFullPath(fileName);
            this.mFileVersion = 7;
        }

        /// <summary>
        /// Writes the tree as nested groups. Each face is made plane, its holes that touch the
        /// outline are cut into it, narrow passages are split off, missing texture coordinates are
        /// filled in and millimetres become inches before the face is handed to SketchUp.
        /// </summary>
        public void Write(FaceGroup faceGroup)
        {
            SketchUpModel model = new SketchUpModel();
            if (null != faceGroup)
            {
                WriteGroup(model.Root, faceGroup);
            }
            model.Save(this.mpFileName, this.mFileVersion);
        }

        void WriteGroup(SketchUpGroup parent, FaceGroup faceGroup)
        {
            // The second argument is the inverse of IsVisible.
            SketchUpGroup group = parent.AddGroup(faceGroup.Name, !faceGroup.IsVisible);
            if (null != faceGroup.Faces)
            {
                List<Face> faces = new List<Face>(faceGroup.Faces);
                foreach (Face face in faces)
                {
                    FaceUtility.FlattenFace(face);
                }
                // The tolerance is in the same units as the vertices, which are not yet converted
                // to inches at this point.
                NarrowPathRemover remover = new NarrowPathRemover(MINIMUM_DISTANCE_FROM_EDGE);
                // Holes must be spliced into the outline first, so that RemoveNarrowPaths can cut
                // the faces they produce. RemoveNarrowPaths replaces the list entries and drops
                // faces with fewer than three vertices.
                remover.MergeHolesIntoFaceVertices(faces);
                remover.RemoveNarrowPaths(faces);
                foreach (Face face in faces)
                {
                    // Splitting can leave a UV list shorter than its vertices. This fill appends
                    // the missing entries.
                    group.Faces.Add(ToSketchUpFace(TextureCoordinateCalculator.SetTextureCoordinatesForAllVertices(face)));
                }
            }
            if (null != faceGroup.FaceGroups)
            {
                foreach (FaceGroup child in faceGroup.FaceGroups.Values)
                {
                    WriteGroup(group, child);
                }
            }
        }

        static SketchUpFace ToSketchUpFace(Face face)
        {
            SketchUpFace result = new SketchUpFace();
            // Material must be non-null here.
            result.Color = (Color)face.Material.Color;
            result.FacesCamera = face.IsBillboard;
            List<TextureCoordinate> uvs = null;
            if (null != face.Material.Texture)
            {
                result.Texture = face.Material.Texture.FileName;
                uvs = face.Material.Texture.UvCoordinates;
            }
            result.OuterLoop = ToInches(face.Vertices, uvs);
            foreach (List<Vertex> hole in face.Holes)
            {
                // Hole loops are written without texture coordinates.
                result.InnerLoops.Add(ToInches(hole, null));
            }
            return result;
        }

        static List<SketchUpPoint> ToInches(List<Vertex> vertices, List<TextureCoordinate> uvs)
        {
            List<SketchUpPoint> points = new List<SketchUpPoint>();
            for (int i = 0; i < vertices.Count; i++)
            {
                // A missing or null entry gives a point with null U and V.
                TextureCoordinate uv = (null != uvs && i < uvs.Count) ? uvs[i] : null;
                // For example, a vertex at 254 mm becomes 10 inches.
                points.Add(new SketchUpPoint(vertices[i].X / MILIMETER_PER_INCH, vertices[i].Y / MILIMETER_PER_INCH, vertices[i].Z / MILIMETER_PER_INCH,
                                             null == uv ? (double?)null : uv.U, null == uv ? (double?)null : uv.V));
            }
            return points;
        }

        static double MINIMUM_DISTANCE_FROM_EDGE = 0.01;
    }

    /// <summary>
    /// Factory that hides the internal SkpWriter behind I3dDataWriter.
    /// </summary>
    public class SkpFilterBuilder
    {
        public static I3dDataWriter CreateWriter(string fileName, int version)
        {
            return new SkpWriter(fileName, version);
        }

        public static I3dDataWriter CreateWriter(string fileName)
        {
            return new SkpWriter(fileName);
        }
    }
}

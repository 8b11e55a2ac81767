// Stand-in for the SketchUp SDK behind DataFilter's SkpWriter (a host program's library, not served).
// It records what the writer hands it - groups (named, hidden or shown), faces with an outer loop and inner loops,
// colours and texture coordinates - and saves them as readable text at the .skp path.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace SketchUpSdk
{
    public class SketchUpPoint
    {
        public double X, Y, Z;
        public double? U, V;

        public SketchUpPoint(double x, double y, double z, double? u, double? v)
        {
            X = x; Y = y; Z = z; U = u; V = v;
        }
    }

    public class SketchUpFace
    {
        public List<SketchUpPoint> OuterLoop = new List<SketchUpPoint>();
        public List<List<SketchUpPoint>> InnerLoops = new List<List<SketchUpPoint>>();
        public Color Color;
        public string Texture;
        public bool FacesCamera;
    }

    public class SketchUpGroup
    {
        public string Name;
        public bool Hidden;
        public List<SketchUpFace> Faces = new List<SketchUpFace>();
        public List<SketchUpGroup> Groups = new List<SketchUpGroup>();

        public SketchUpGroup AddGroup(string name, bool hidden)
        {
            SketchUpGroup group = new SketchUpGroup { Name = name, Hidden = hidden };
            Groups.Add(group);
            return group;
        }
    }

    /// <summary>A model: its root group holds everything; lengths are in inches.</summary>
    public class SketchUpModel
    {
        public SketchUpGroup Root = new SketchUpGroup { Name = "" };

        public void Save(string fileName, int version)
        {
            StringBuilder text = new StringBuilder();
            // The version is only echoed on this text line, while the SketchUp SDK's model save
            // takes it as the file format version of the binary .skp it writes.
            text.AppendLine("SKP version=" + version);
            // Only the child groups of Root are written, so faces added straight to Root never
            // reach the file, whereas the SDK saves a model's top-level faces as well.
            foreach (SketchUpGroup group in Root.Groups)
            {
                Write(text, group, "");
            }
            File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(false));
        }

        static void Write(StringBuilder text, SketchUpGroup group, string indent)
        {
            text.AppendLine(indent + "GROUP \"" + group.Name + "\"" + (group.Hidden ? " hidden" : " shown"));
            foreach (SketchUpFace face in group.Faces)
            {
                text.AppendLine(indent + "  FACE color=#" + face.Color.ToArgb().ToString("X8")
                    + (string.IsNullOrEmpty(face.Texture) ? "" : " texture=\"" + face.Texture + "\"")
                    + (face.FacesCamera ? " faces-camera" : "") + " holes=" + face.InnerLoops.Count);
                WriteLoop(text, indent + "    OUTER", face.OuterLoop);
                foreach (List<SketchUpPoint> loop in face.InnerLoops)
                {
                    WriteLoop(text, indent + "    INNER", loop);
                }
            }
            foreach (SketchUpGroup child in group.Groups)
            {
                Write(text, child, indent + "  ");
            }
        }

        static void WriteLoop(StringBuilder text, string head, List<SketchUpPoint> loop)
        {
            text.Append(head);
            foreach (SketchUpPoint p in loop)
            {
                text.Append(" (" + Number(p.X) + " " + Number(p.Y) + " " + Number(p.Z));
                if (p.U.HasValue && p.V.HasValue)
                {
                    text.Append(" uv " + Number(p.U.Value) + " " + Number(p.V.Value));
                }
                text.Append(")");
            }
            text.AppendLine();
        }

        static string Number(double value)
        {
            return System.Math.Round(value, 4).ToString("0.####", CultureInfo.InvariantCulture);
        }
    }
}

// Stand-in for the planner's native reading of its 3D data (.TMP, the parts file, .PLA), which is not in the source.
// It reads a plain-text face list instead of the planner's own bytes; the README describes the format:
//   FLOOR <floor> <base height in mm>
//   PART <floor> <part kind> <unique number> <display flag> <name or -> [common] [plant]
//   FACE <material> <r> <g> <b> [<texture file>]
//   V <x> <y> <z> [<u> <v>]        (mm; a vertex of the outline, or of the hole opened last)
//   HOLE                           (the V lines after it belong to a new hole of the face)
// Blank lines and lines starting with # are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DataFilter;

namespace PlannerData
{
    public class PlannerFace
    {
        public int Material;
        public int Red, Green, Blue;
        public string TextureFile;
        public List<Vertex> Vertices = new List<Vertex>();
        public List<TextureCoordinate> TextureCoordinates = new List<TextureCoordinate>();
        public List<List<Vertex>> Holes = new List<List<Vertex>>();
    }

    public class PlannerPart
    {
        public int Floor;
        public int Kind;
        public int UniqueNumber;
        public int DisplayFlag;
        public string Name;
        public bool IsCommonParts;
        public bool IsPlant;
        public List<PlannerFace> Faces = new List<PlannerFace>();
    }

    public class PlannerDataFile
    {
        public Dictionary<int, double> FloorLevels = new Dictionary<int, double>();
        public List<PlannerPart> Parts = new List<PlannerPart>();

        public static PlannerDataFile Read(string fileName)
        {
            PlannerDataFile data = new PlannerDataFile();
            PlannerPart part = null;
            PlannerFace face = null;
            List<Vertex> loop = null;
            int lineNumber = 0;
            foreach (string line in File.ReadAllLines(fileName))
            {
                lineNumber++;
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#"))
                {
                    continue;
                }
                switch (f[0].ToUpperInvariant())
                {
                    case "FLOOR":
                        data.FloorLevels[Int(f, 1, lineNumber)] = Number(f, 2, lineNumber);
                        break;
                    case "PART":
                        part = new PlannerPart
                        {
                            Floor = Int(f, 1, lineNumber),
                            Kind = Int(f, 2, lineNumber),
                            UniqueNumber = Int(f, 3, lineNumber),
                            DisplayFlag = Int(f, 4, lineNumber),
                            Name = f.Length > 5 && f[5] != "-" ? f[5] : null,
                            IsCommonParts = Array.IndexOf(f, "common", 6) >= 0,
                            IsPlant = Array.IndexOf(f, "plant", 6) >= 0,
                        };
                        data.Parts.Add(part);
                        face = null;
                        break;
                    case "FACE":
                        if (part == null)
                        {
                            throw new InvalidDataException(fileName + ":" + lineNumber + ": FACE before PART");
                        }
                        face = new PlannerFace
                        {
                            Material = Int(f, 1, lineNumber),
                            Red = Int(f, 2, lineNumber),
                            Green = Int(f, 3, lineNumber),
                            Blue = Int(f, 4, lineNumber),
                            TextureFile = f.Length > 5 ? f[5] : null,
                        };
                        part.Faces.Add(face);
                        loop = face.Vertices;
                        break;
                    case "HOLE":
                        if (face == null)
                        {
                            throw new InvalidDataException(fileName + ":" + lineNumber + ": HOLE before FACE");
                        }
                        loop = new List<Vertex>();
                        face.Holes.Add(loop);
                        break;
                    case "V":
                        if (face == null)
                        {
                            throw new InvalidDataException(fileName + ":" + lineNumber + ": V before FACE");
                        }
                        loop.Add(new Vertex(Number(f, 1, lineNumber), Number(f, 2, lineNumber), Number(f, 3, lineNumber)));
                        if (loop == face.Vertices)
                        {
                            face.TextureCoordinates.Add(f.Length > 5 ? new TextureCoordinate(Number(f, 4, lineNumber), Number(f, 5, lineNumber)) : null);
                        }
                        break;
                    default:
                        throw new InvalidDataException(fileName + ":" + lineNumber + ": unknown record " + f[0]);
                }
            }
            return data;
        }

        static int Int(string[] f, int i, int lineNumber)
        {
            return (int)Number(f, i, lineNumber);
        }

        static double Number(string[] f, int i, int lineNumber)
        {
            double value;
            if (i >= f.Length || !double.TryParse(f[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                throw new InvalidDataException("line " + lineNumber + ": field " + i + " is not a number");
            }
            return value;
        }
    }
}

/*
 * Drives the two export components and customConfig through repeated solutions and reads back what
 * lands on disk. That covers dated CSV reports written once per rise of Generate, and a JSON file
 * with a version header followed by one entry per object. It also checks that the configured
 * building name and location show up in the display texts, the CSV header lines and the JSON
 * header.
 */
using System;
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using Newtonsoft.Json.Linq;
using Rhino.Display;
using RhinoCircular.Components;
using Xunit;

namespace RhinoCircular.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// The integers are joined as they stand, so single-digit months and days carry no leading
        /// zero, matching the names the exports give their files.
        /// </summary>
        static readonly string Day = "RC_Material_Passport_" + DateTime.Today.Year + "_" + DateTime.Today.Month + "_" + DateTime.Today.Day;

        [Fact]
        public void ExportBuildingPassportWritesADatedCsvOncePerRiseOfGenerate()
        {
            string folder = Canvas.TempFolder();
            var doc = new GH_Document();
            var calculate = doc.Place(new calculateMaterialPassport());
            calculate.Feed(1, Canvas.House());
            var export = doc.Place(new exportMaterialPassportCSV());
            export.Wire(0, calculate);
            export.Feed(1, folder);
            doc.NewSolution(false);
            Assert.Empty(Directory.GetFiles(folder));

            // Only a change from false to true writes a file. The first, fourth and sixth values
            // are rises, while the repeated true and the falses are not, so three files result.
            foreach (bool generate in new[] { true, true, false, true, false, true })
            {
                export.Feed(2, generate);
                doc.NewSolution(false);
            }

            // A name that already exists gets a number in brackets. Ordinal sorting puts '('
            // before '.', so the plain name is listed last.
            Assert.Equal(new[] { Day + "(1).csv", Day + "(2).csv", Day + ".csv" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal));
            Assert.True(export.First<bool>());
            string[] lines = File.ReadAllLines(Path.Combine(folder, Day + ".csv"));
            Assert.Equal("Material and Building Circularity Report", lines[0]);
            Assert.StartsWith("CI Total Building,Mass (kg),CI (%),,Pathways,", lines[5]);
            // Row 6 holds the building total: 4.3 kg at the 35% that every Canvas material gives,
            // with nothing reused.
            Assert.StartsWith("Total:,4.3,35,,Reused:,0,0,,", lines[6]);
            Assert.Equal("Shearing Layers", lines[15]);
            // Under the heading, the skin's 3.8 and the structure's 0.5 sit side by side, each at
            // 35%.
            Assert.StartsWith("Total:,3.8,35,,Total:,0.5,35,,", lines[17]);

            // A culture that writes decimal commas still gets decimal points, as commas part the cells.
            export.Feed(2, false);
            // Lowering Generate first makes the next true a new rise, which writes a fourth file
            // numbered (3).
            doc.NewSolution(false);
            export.Feed(2, true);
            Canvas.InCulture("de-DE", () => doc.NewSolution(false));
            Assert.StartsWith("Total:,4.3,35,,Reused:,0,0,,", File.ReadAllLines(Path.Combine(folder, Day + "(3).csv"))[6]);
        }

        [Fact]
        public void ExportMaterialsPassportWritesTheObjectAndEverythingUnderIt()
        {
            string folder = Canvas.TempFolder();
            var doc = new GH_Document();
            var export = doc.Place(new exportMaterialPassportJSON());
            export.Feed(0, Canvas.House());
            export.Feed(1, folder + "/");
            doc.NewSolution(false);
            export.Feed(2, true);
            doc.NewSolution(false);
            // A second solution with Generate still true is no rise, so the folder keeps a single
            // file.
            doc.NewSolution(false);

            string file = Assert.Single(Directory.GetFiles(folder));
            Assert.Equal(Day + ".json", Path.GetFileName(file));
            var entries = JArray.Parse(File.ReadAllText(file));
            Assert.Equal("RhinoCircular V4.0", (string)entries[0]["version"]);
            // Entry 0 is the header. The rest list the assembly, then both sub-assemblies, then
            // both items, each level after the one above it.
            Assert.Equal(new[] { "Assembly", "SubAssembly", "SubAssembly", "Item", "Item" }, entries.Skip(1).Select(entry => (string)entry["basic"]["type"]));
            Assert.Equal(new[] { "1", "/Assembly:House/SubAssembly:Frame/Item:Pine" }, new[] { (string)entries[1]["basic"]["index"], (string)entries[5]["basic"]["hierarchy"] });
            Assert.Equal(new[] { "Walls", "Frame" }, entries[1]["children"]["childrens"].Select(child => (string)child["name"]));
            // The first child listed under Walls has the same rcguid as the Brick item entry,
            // which links the two entries.
            Assert.Equal((string)entries[2]["children"]["childrens"][0]["rcguid"], (string)entries[4]["basic"]["rcguid"]);
            Assert.Equal(4.3, (double)entries[1]["passport"]["material_passport"]["totalData"]["total"]["totalM"], 9);
            Assert.Equal("Pine", (string)entries[5]["object"]["material"]);
        }

        [Fact]
        public void ConfigureGlobalParametersNamesTheBuildingInTheReportAndTheExports()
        {
            string folder = Canvas.TempFolder();
            var doc = new GH_Document();
            var configure = doc.Place(new customConfig());
            configure.Feed(0, "Library");
            configure.Feed(1, "Zurich");
            var calculate = doc.Place(new calculateMaterialPassport());
            calculate.Feed(1, Canvas.House());
            var display = doc.Place(new displayMaterialPassport());
            display.Wire(1, calculate);
            var csv = doc.Place(new exportMaterialPassportCSV());
            csv.Wire(0, calculate);
            csv.Feed(1, folder + "/csv");
            var json = doc.Place(new exportMaterialPassportJSON());
            json.Feed(0, Canvas.House());
            json.Feed(1, folder + "/");
            doc.NewSolution(false);
            // The csv subfolder is made after the first solution but before Generate rises, so the
            // CSV write has a folder to go to.
            Directory.CreateDirectory(folder + "/csv");
            csv.Feed(2, true);
            json.Feed(2, true);
            doc.NewSolution(false);

            Assert.Contains("Library", display.First<CustomDisplay>().Texts);
            Assert.Contains("Zurich", display.First<CustomDisplay>().Texts);
            string[] lines = File.ReadAllLines(Assert.Single(Directory.GetFiles(folder + "/csv")));
            Assert.Equal(new[] { "RCObject: Library", "Location: Zurich" }, lines.Skip(1).Take(2));
            // GetFiles lists only files, so the csv subfolder does not count against the single
            // JSON file.
            var header = JArray.Parse(File.ReadAllText(Assert.Single(Directory.GetFiles(folder))))[0];
            Assert.Equal(new[] { "Library", "Zurich" }, new[] { (string)header["buildingName"], (string)header["buildingLocation"] });
        }
    }
}

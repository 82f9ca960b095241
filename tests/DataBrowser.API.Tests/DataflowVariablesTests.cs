/*
 * Runs the DataflowVariables worker through POST /Workers/DataflowVariables and checks the CSV and
 * XLSX files it writes under the fixture's storage folder, in Files/indicators_export. The first
 * test uses the node that the fixture already provides. The second test builds node IT4 on a
 * folder of JSON files, using the sample artefacts plus an extra indicator and a dataflow without
 * a structure. It also overrides the worker's node list through host settings. Both tests read and
 * write the fixture's database and storage folder, and their collection has parallelization
 * disabled.
 */
namespace DataBrowser.API.Tests
{
    using DataBrowser.Domain.Entities.Nodes;
    using DataBrowser.Entities.SQLite;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.Extensions.DependencyInjection;
    using Newtonsoft.Json.Linq;
    using NPOI.XSSF.UserModel;
    using Xunit;

    // Each program start points DataBrowserDirectory at its storage folder, so these run alone.
    [CollectionDefinition(nameof(DataflowVariablesTests), DisableParallelization = true)]
    public class DataflowVariablesCollection
    {
    }

    /// <summary>
    /// Joins the collection defined above, so these tests never run alongside tests from other
    /// collections that start the program.
    /// </summary>
    [Collection(nameof(DataflowVariablesTests))]
    public class DataflowVariablesTests : IClassFixture<DataBrowserApiFixture>
    {
        private readonly DataBrowserApiFixture _fixture;

        public DataflowVariablesTests(DataBrowserApiFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// The tests expect one file per node and language, named with the lower-case node code and
        /// the language, for example it1_en.csv for node IT1.
        /// </summary>
        private string[] Export(string fileName) =>
            File.ReadAllLines(Path.Combine(_fixture.StorageDirectory, "Files", "indicators_export", fileName));

        [Fact]
        public async Task D6_DataflowVariables_ExportsTheSampleNodePerLanguage()
        {
            (await _fixture.Factory.CreateClient().PostAsync("/Workers/DataflowVariables", null)).EnsureSuccessStatusCode();

            // Three lines: the header row and one row for each of the node's two dataflows.
            var en = Export("it1_en.csv");
            Assert.Equal(3, en.Length);
            Assert.Equal("Dataflow,Title,Indicator,Breakdown,Atlas,Theme,Subtheme,Time range,Source", en[0]);
            // Data rows must already be sorted by their first column, the dataflow id, so
            // IT1+DF_POP+1.0 comes before IT1+DF_POP_LINKED+1.0.
            Assert.Equal(en.Skip(1).OrderBy(row => row.Split(',')[0]), en.Skip(1));
            // The Breakdown value contains a comma, so it is quoted. The time range runs from the
            // first day of the earliest observed period to the last day of the latest one.
            Assert.Contains("IT1+DF_POP+1.0,Resident population,Population,\"Area,TIME_PERIOD\",Themes,Society,Population,01/01/2021 - 31/12/2023,Population register", en);
            // The linked dataflow has no atlas, theme, subtheme or source, so those columns stay
            // empty while the other columns are filled.
            Assert.Contains("IT1+DF_POP_LINKED+1.0,Resident population (node 2),Population,\"Area,TIME_PERIOD\",,,,01/01/2023 - 31/12/2023,", en);
            Assert.Contains("IT1+DF_POP+1.0,Popolazione residente,Popolazione,\"Area,TIME_PERIOD\",Temi,Società,Popolazione,01/01/2021 - 31/12/2023,Anagrafe della popolazione", Export("it1_it.csv"));
            // The XLSX file carries the same data. The header cell at column index 3 (Breakdown)
            // has an Italian label and a cell comment holding its description.
            using var workbook = new XSSFWorkbook(Path.Combine(_fixture.StorageDirectory, "Files", "indicators_export", "it1_it.xlsx"));
            var header = workbook.GetSheetAt(0).GetRow(0).GetCell(3);
            Assert.Equal(("Articolazione", "Dimensioni in cui i dati sono articolati"), (header.StringCellValue, header.CellComment.String.String));
            // Row index 2, column index 6 (Subtheme in header order), counted from zero.
            Assert.Equal("Popolazione", workbook.GetSheetAt(0).GetRow(2).GetCell(6).StringCellValue);
        }

        // A node code that is not there, a language without headers, a second indicator and a
        // dataflow whose structure is missing.
        [Fact]
        public async Task D6_DataflowVariables_Branches()
        {
            // This folder becomes the EndPoint of node IT4, so the worker reads that node's
            // artefacts and observations from the two JSON files written here.
            var folder = Directory.CreateDirectory(Path.Combine(_fixture.StorageDirectory, "Node4Endpoint")).FullName;
            // Starts from the sample artefacts and adds indicator HH to the indicator codelist. It
            // also adds dataflow DF_BAD, whose DataStructureRef names IT1+DSD_NONE+1.0.
            var artefacts = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SampleNode", "artefacts.json")));
            ((JArray)artefacts["Codelists"]!.First(c => (string)c["Id"]! == "IT1+CL_INDICATOR+1.0")["Items"]!).Add(JObject.Parse("{\"Id\":\"HH\",\"Names\":{\"en\":\"Households\"}}"));
            ((JArray)artefacts["Dataflows"]!).Add(JObject.Parse("{\"Id\":\"IT1+DF_BAD+1.0\",\"Names\":{\"en\":\"Broken\"},\"DataStructureRef\":{\"Id\":\"IT1+DSD_NONE+1.0\"}}"));
            File.WriteAllText(Path.Combine(folder, "artefacts.json"), artefacts.ToString());
            // One observation per indicator. POP at "2021" is yearly, giving 01/01/2021 -
            // 31/12/2021; HH at "2022-03" is monthly, giving 01/03/2022 - 31/03/2022.
            File.WriteAllText(Path.Combine(folder, "observations.json"),
                "{\"IT1+DF_POP+1.0\":[{\"INDICATOR\":\"POP\",\"TIME_PERIOD\":\"2021\"},{\"INDICATOR\":\"HH\",\"TIME_PERIOD\":\"2022-03\"}]}");
            // Registers node 4 with code IT4 and adds fr to hub 1's languages. The worker then
            // writes an it4_fr file even though French has no header texts.
            _fixture.InScope(sp =>
            {
                var db = sp.GetRequiredService<DatabaseContext>();
                db.Nodes.Add(new Node { NodeId = 4, Code = "IT4", Active = true, Type = "SDMX", EndPoint = folder });
                db.Hubs.Find(1)!.SupportedLanguages = "en;it;fr";
                return db.SaveChanges();
            });
            // Replaces the worker's configured node list with NOPE, which matches no node, and
            // IT4. The codes are processed through a separate factory built from the fixture's
            // factory.
            using var factory = _fixture.Factory.WithWebHostBuilder(b => b
                .UseSetting("DataflowVariablesGeneratorWorkerConfig:Nodes:0", "NOPE")
                .UseSetting("DataflowVariablesGeneratorWorkerConfig:Nodes:1", "IT4"));

            (await factory.CreateClient().PostAsync("/Workers/DataflowVariables", null)).EnsureSuccessStatusCode();

            var en = Export("it4_en.csv");
            // The unknown node code produces no export files at all.
            Assert.Empty(Directory.GetFiles(Path.Combine(_fixture.StorageDirectory, "Files", "indicators_export"), "nope_*"));
            // The French header row matches the English one, so the missing French header texts
            // fall back to the same values.
            Assert.Equal(en[0], Export("it4_fr.csv")[0]);
            // The dataflow without a structure still gets a row. Its dataflow name fills the
            // Indicator column and every later column is empty.
            Assert.Contains("IT1+DF_BAD+1.0,Broken,Broken,,,,,,", en);
            // Each indicator gets its own row, with a time range built only from that indicator's
            // observations.
            Assert.Contains("IT1+DF_POP+1.0,Resident population,Population,\"Area,TIME_PERIOD\",Themes,Society,Population,01/01/2021 - 31/12/2021,Population register", en);
            Assert.Contains("IT1+DF_POP+1.0,Resident population,Households,\"Area,TIME_PERIOD\",Themes,Society,Population,01/03/2022 - 31/03/2022,Population register", en);
        }
    }
}

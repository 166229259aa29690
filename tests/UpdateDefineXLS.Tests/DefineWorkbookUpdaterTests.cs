/*
 * Each test builds a workbook in its own folder with MakeWorkbook, passes the path to Run, which
 * calls the program's entry point and captures what it prints, then opens the saved file again
 * with ClosedXML to check sheets, defined names, headers and validations. Every step works on the
 * same fixed file path, so a later run sees what the earlier one wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using Xunit;

namespace UpdateDefineXLS.Tests
{
    /// <summary>
    /// Starts the program through its entry point on workbooks made with ClosedXML and reads the
    /// result back. The program keeps its Excel in a static field and the tests swap Console.Out,
    /// so they all stay in this one class, whose tests xunit never runs in parallel.
    /// </summary>
    public class DefineWorkbookUpdaterTests : IDisposable
    {
        /// <summary>
        /// xunit makes a new instance for every test, so each test gets a fresh folder, and Dispose
        /// deletes it along with every workbook inside.
        /// </summary>
        private readonly String folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private String MakeWorkbook(params String[] sheetNames)
        {
            // The file name is fixed, so calling this twice in one test overwrites the first
            // workbook.
            String path = Path.Combine(folder, "define.xlsx");
            using (XLWorkbook book = new XLWorkbook())
            {
                // Sheets are added in the order given, and that order is the tab order the program
                // finds.
                foreach (String name in sheetNames)
                    book.Worksheets.Add(name);
                book.SaveAs(path);
            }
            return path;
        }

        // Runs the program with the path as its only argument and returns what it printed.
        private static String Run(String path)
        {
            // Console.Out is put back in the finally block, so a program that throws still leaves
            // later tests writing to the real console.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The inner String array is the entry point's single args parameter, wrapped in
                // the object array that Invoke expects.
                Assembly.Load("UpdateDefineXLS").EntryPoint.Invoke(null, new object[] { new String[] { path } });
            }
            finally
            {
                Console.SetOut(console);
            }
            // Trim drops the trailing newline, so a silent run gives "" and a single printed line
            // compares without its line ending.
            return output.ToString().Trim();
        }

        [Fact]
        public void AddsDataSheetHeadersNamesAndDropdowns()
        {
            String path = MakeWorkbook("Cover", "_DEFINE1", "Notes");

            // Empty output means the program printed no error.
            Assert.Equal("", Run(path));

            using (XLWorkbook book = new XLWorkbook(path))
            {
                // Exactly one sheet is added, after the last one.
                Assert.Equal(new[] { "Cover", "_DEFINE1", "Notes", "DATA" }, book.Worksheets.Select(ws => ws.Name));

                IXLWorksheet define = book.Worksheet("_DEFINE1");
                Assert.Equal(18, define.Row(1).CellsUsed().Count());
                Assert.Equal("Dataset Name", define.Cell(1, 3).GetString());
                Assert.Equal("Dataset Level Comment", define.Cell(1, 18).GetString());
                Assert.All(define.Range(1, 1, 1, 18).Cells(), cell =>
                {
                    Assert.True(cell.Style.Font.Bold);
                    Assert.Equal("Arial", cell.Style.Font.FontName);
                });

                // Ori covers A2:A4, which is three list entries on DATA.
                Assert.Equal("DATA!$A$2:$A$4", book.DefinedName("Ori").RefersTo);
                String[] roles = book.DefinedName("Roles").Ranges.Single().Cells().Select(cell => cell.GetString()).ToArray();
                Assert.Equal(16, roles.Length);
                Assert.Equal("Ad Hoc", roles[0]);

                // Each pair gives the header-row column of the dropdown and the defined name it
                // lists: 14 uses Ori, 15 uses Roles and 3 uses Datasets.
                foreach (var dropdown in new[] { (14, "Ori"), (15, "Roles"), (3, "Datasets") })
                {
                    IXLDataValidation validation = define.Cell(2, dropdown.Item1).GetDataValidation();
                    Assert.Equal(XLAllowedValues.List, validation.AllowedValues);
                    Assert.Equal(dropdown.Item2, validation.Value);
                    Assert.False(validation.ShowErrorMessage);
                    // 1048575 is every row below the header, since an xlsx sheet has 1,048,576
                    // rows.
                    Assert.Equal(1048575, validation.Ranges.Single().RowCount());
                }
            }
        }

        [Fact]
        public void SecondRunReusesDataSheet()
        {
            String path = MakeWorkbook("Cover", "_DEFINE1", "Notes");
            // The first run's output isn't checked here; only the second run, on the updated file,
            // is.
            Run(path);

            Assert.Equal("", Run(path));

            using (XLWorkbook book = new XLWorkbook(path))
            {
                Assert.Equal(new[] { "Cover", "_DEFINE1", "Notes", "DATA" }, book.Worksheets.Select(ws => ws.Name));
                Assert.Equal("DATA!$A$2:$A$4", book.DefinedName("Ori").RefersTo);
                Assert.Equal("DATA!$I$2:$I$7", book.DefinedName("Class").RefersTo);
                Assert.Equal("Roles", book.Worksheet("_DEFINE1").Cell(2, 15).GetDataValidation().Value);
            }
        }

        [Fact]
        public void RejectedInputOnlyPrintsError()
        {
            Assert.Equal("ERROR: Destination Excel file does not exist.", Run(Path.Combine(folder, "missing.xlsx")));

            String path = MakeWorkbook("Cover", "Notes");
            // Comparing the bytes before and after shows that a rejected workbook is left unsaved.
            byte[] before = File.ReadAllBytes(path);

            Assert.Equal("ERROR: Input Excel file is not valid report.", Run(path));
            Assert.Equal(before, File.ReadAllBytes(path));
        }
    }
}

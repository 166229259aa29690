/*
 * Opens an existing Excel workbook through Office COM interop and prepares it as an editable form.
 * The workbook's path is the first command-line argument, and the workbook must contain a sheet
 * named "_DEFINE1". On a sheet named "DATA", found or appended, it writes fixed value lists into
 * columns A to I, with a title in row 1, and gives each list's rows 2 onward a workbook name. It
 * then writes 18 bold header cells on _DEFINE1 and adds list validations below eight of them, each
 * pointing at one of those names, so the names are created before any validation refers to them.
 * The workbook is saved, any error message is printed, and the finally block closes the workbook
 * without a second save and quits Excel.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace UpdateDefineXLS
{
    class DefineWorkbookUpdater
    {
        /// <summary>
        /// Holds the Excel application for the whole run so the finally block in Main can reach it.
        /// It stays null until Excel is started, and that happens only after the file check passes.
        /// </summary>
        private static Microsoft.Office.Interop.Excel.ApplicationClass excel = null;

        /// <summary>
        /// Office COM automation expects a single-threaded apartment on the calling thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            
            // With no argument, this read throws before the try block begins, so that exception is
            // not caught or printed by this method and Excel is never started.
            String pathFileExcel = args[0];

            Workbook workbook = null;
            // Missing.Value is passed wherever a COM parameter is optional, so Excel uses its own
            // default for that parameter.
            object misValue = System.Reflection.Missing.Value;

            try
            {
                // The file is checked before Excel is started, so a wrong path fails fast and
                // leaves excel null for the cleanup in finally.
                if (!System.IO.File.Exists(pathFileExcel))
                    throw new Exception("ERROR: Destination Excel file does not exist.");

                // Passed as the ReadOnly argument of Open, so the workbook opens writable and the
                // later Save can write back to the same file.
                object readOnly = false;
                excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
                // Excel runs hidden, so nothing is shown to the user while the sheets are edited.
                excel.Visible = false;
                // Excel resolves a relative path against its own default folder, so it gets the
                // full path of the file that was checked above.
                workbook = excel.Workbooks.Open(System.IO.Path.GetFullPath(pathFileExcel), misValue, readOnly, misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue, misValue);

                // These flags only record which sheets exist; the worksheet variable ends the scan
                // on the last sheet and is reassigned before any use.
                Boolean isExcelDefine = false;
                Boolean isExcelData = false;
                Microsoft.Office.Interop.Excel.Worksheet worksheet = null;

                // Interop collections are 1-based, so the index runs from 1 to Count inclusive.
                // Sheet names are compared exactly and case-sensitively.
                for (int indexWs = 1; indexWs <= workbook.Worksheets.Count; indexWs++)
                {
                    worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[indexWs];
                    if (worksheet.Name == "DATA")
                    {
                        isExcelData = true;
                    }
                    else if (worksheet.Name == "_DEFINE1")
                    {
                        isExcelDefine = true;
                    }
                }

                // A workbook without _DEFINE1 is rejected. The message is printed by the catch
                // block, and the workbook is closed unsaved.
                if (isExcelDefine == false)
                    throw new Exception("ERROR: Input Excel file is not valid report.");

                int indexWsData;
                // The first scan only set a flag, so DATA is searched again; because the flag is
                // true, the break always fires with worksheet on DATA.
                if (isExcelData == true)
                {
                    //found the worksheet named DATA
                    for (indexWsData = 1; indexWsData <= workbook.Worksheets.Count; indexWsData++)
                    {
                        worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[indexWsData];
                        if (worksheet.Name == "DATA")
                        {
                            break;
                        }
                    }
                }
                else
                {
                    //not found the worksheet named DATA
                    object count = workbook.Worksheets.Count;
                    // The last sheet is passed as the After argument of Add (Before, After, Count,
                    // Type), so the new sheet is appended at the end of the workbook.
                    object last = workbook.Worksheets[count];
                    worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets.Add(misValue, last, misValue, misValue);
                    // The new sheet gets the name the lists and validation formulas rely on.
                    worksheet.Name = "DATA";
                }
                // The sheet is activated before the lists are written into its cells.
                worksheet.Activate();

                // Cells takes object indexes, so row and col are boxed and reassigned as the
                // header block is written.
                object row = 1, col = 1;
                Microsoft.Office.Interop.Excel.Range range;

                // Header
                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, col];
                // Column A gets the title in row 1 and three choices in rows 2 to 4.
                range.Value2 = "Origins List";

                row = 2;
                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, col];
                range.Value2 = "Source";

                row = 3;
                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, col];
                range.Value2 = "Derived";

                row = 4;
                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, col];
                range.Value2 = "Assigned";

                // Only A2:A4 is named "Ori", so the title in A1 never appears as a choice in the
                // Origin drop-down.
                range = worksheet.get_Range(worksheet.Cells[2, 1], worksheet.Cells[4, 1]);
                range.Name = "Ori";

                // i is the DATA column each helper fills: 2 (B) Datasets, 3 (C) DatasetLabels, 4
                // (D) Variables, 5 (E) VariableLabels, 6 (F) Types, 7 (G) Roles, 8 (H) Structure,
                // 9 (I) Class. Each helper writes its title in row 1 of its column and names the
                // cells below the title.
                int i = 2;
                String datasetListName = "Datasets";
                // Each helper writes fixed cells, so running the program again on the same
                // workbook writes the same values back into the same cells of DATA.
                createDatasetList(excel, worksheet, i, datasetListName);

                i = 3;
                String datasetLabelListName = "DatasetLabels";
                createDatasetLabelList(excel, worksheet, i, datasetLabelListName);

                i = 4;
                String variableListName = "Variables";
                createVariableList(excel, worksheet, i, variableListName);

                i = 5;
                String variableLabelListName = "VariableLabels";
                createVariableLabelList(excel, worksheet, i, variableLabelListName);

                i = 6;
                String typeListName = "Types";
                createTypeList(excel, worksheet, i, typeListName);

                i = 7;
                String roleListName = "Roles";
                createRoleList(excel, worksheet, i, roleListName);

                i = 8;
                String structureListName = "Structure";
                createStructureList(excel, worksheet, i, structureListName);

                i = 9;
                String classListName = "Class";
                createClassList(excel, worksheet, i, classListName);


                // _DEFINE1 was confirmed to exist above, so this loop always stops on it and
                // leaves worksheet pointing at it for the header and validation steps.
                for (int indexWsDefine = 1; indexWsDefine <= workbook.Worksheets.Count; indexWsDefine++)
                {
                    worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[indexWsDefine];
                    if (worksheet.Name == "_DEFINE1")
                    {
                        worksheet.Activate();
                        break;
                    }
                }

                // Row 1 of _DEFINE1 gets 18 headers in columns 1 to 18 (A to R). Any existing text
                // in those cells is overwritten.
                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 1];
                range.Value2 = "Library Path";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 2];
                range.Value2 = "Library Name";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 3];
                range.Value2 = "Dataset Name";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 4];
                range.Value2 = "Dataset Label";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 5];
                range.Value2 = "Variable Name";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 6];
                range.Value2 = "Type";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 7];
                range.Value2 = "Length";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 8];
                range.Value2 = "Variable Label";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 9];
                range.Value2 = "Format";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 10];
                range.Value2 = "Decode Formats";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 11];
                range.Value2 = "Structure";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 12];
                range.Value2 = "Purpose";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 13];
                range.Value2 = "Class";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 14];
                range.Value2 = "Origin";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 15];
                range.Value2 = "Role";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 16];
                range.Value2 = "Key";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 17];
                range.Value2 = "Comment";

                range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 18];
                range.Value2 = "Dataset Level Comment";


                // colS and colE span the 18 header cells just written.
                int colS = 1;
                int colE = 18;
                range = worksheet.get_Range(worksheet.Cells[1, colS], worksheet.Cells[1, colE]);
                range.Font.Bold = true;
                range.Font.Name = "Arial";
                range.Font.Size = 11;
                // AutoFit works on whole columns, so the widths fit the longest entry in each
                // column, including rows already filled below the header.
                range.EntireColumn.AutoFit();

                // These numbers must match the header positions written above, for example 3 is
                // "Dataset Name", 6 is "Type" and 14 is "Origin". Moving a header means changing
                // its number here too.
                int selectColDataset = 3;
                int selectColNameVariable = 5;
                int selectColLabelVariable = 8;

                int selectColOrigin = 14;
                int selectColRole = 15;
                int selectColType = 6;
                int selectColStructure = 11;
                int selectColClass = 13;
                
                // selectColOrigin
                range = worksheet.get_Range(worksheet.Cells[2, selectColOrigin], worksheet.Cells[worksheet.Rows.Count, selectColOrigin]);
                // The range runs from row 2 to worksheet.Rows.Count, which is the sheet's last
                // row, so every cell under the header is covered. "=Ori" points the drop-down at
                // the named range A2:A4 on DATA.
                object listFormula = "=Ori";
                // Excel refuses to add a validation to cells that already have one, as they do
                // after an earlier run, so any validation there is deleted first.
                range.Validation.Delete();
                // xlValidateList takes the list source from Formula1, the fourth argument here;
                // the alert style, operator and second formula keep their defaults.
                range.Validation.Add(XlDVType.xlValidateList,
                                    Type.Missing, Type.Missing, listFormula, Type.Missing);
                // With ShowError off, Excel shows the drop-down but does not reject typed values
                // that are not in the list.
                range.Validation.ShowError = false;
                                
                // selectDataset
                range = worksheet.get_Range(worksheet.Cells[2, selectColDataset], worksheet.Cells[worksheet.Rows.Count, selectColDataset]);
                // Prefixing "=" turns the list name into a reference, for example "=Datasets"
                // resolves to B2:B47 on DATA.
                listFormula = "=" + datasetListName;
                range.Validation.Delete();
                range.Validation.Add(XlDVType.xlValidateList,
                                    Type.Missing, Type.Missing, listFormula, Type.Missing);
                range.Validation.ShowError = false;

                // Column 5, "Variable Name", draws its drop-down from the Variables list in column
                // D of DATA.
                range = worksheet.get_Range(worksheet.Cells[2, selectColNameVariable], worksheet.Cells[worksheet.Rows.Count, selectColNameVariable]);
                listFormula = "=" + variableListName;
                range.Validation.Delete();
                range.Validation.Add(XlDVType.xlValidateList,
                                    Type.Missing, Type.Missing, listFormula, Type.Missing);
                range.Validation.ShowError = false;

                // Column 8, "Variable Label", draws its drop-down from the VariableLabels list in
                // column E of DATA.
                range = worksheet.get_Range(worksheet.Cells[2, selectColLabelVariable], worksheet.Cells[worksheet.Rows.Count, selectColLabelVariable]);
                listFormula = "=" + variableLabelListName;
                range.Validation.Delete();
                range.Validation.Add(XlDVType.xlValidateList,
                                    Type.Missing, Type.Missing, listFormula, Type.Missing);
                range.Validation.ShowError = false;
                
                // selectRole
                range = worksheet.get_Range(worksheet.Cells[2, selectColRole], worksheet.Cells[worksheet.Rows.Count, selectColRole]);
                // Column 15, "Role", uses the Roles list named by createRoleList, which covers
                // G2:G17.
                listFormula = "=" + roleListName;
                range.Validation.Delete();
                range.Validation.Add(XlDVType.xlValidateList,
                                    Type.Missing, Type.Missing, listFormula, Type.Missing);
                range.Validation.ShowError = false;

                // selectType
                range = worksheet.get_Range(worksheet.Cells[2, selectColType], worksheet.Cells[worksheet.Rows.Count, selectColType]);
                // Column 6, "Type", uses the two-entry Types list in F2:F3.
                listFormula = "=" + typeListName;
                range.Validation.Delete();
                range.Validation.Add(XlDVType.xlValidateList,
                                    Type.Missing, Type.Missing, listFormula, Type.Missing);
                range.Validation.ShowError = false;

                // selectStructure
                range = worksheet.get_Range(worksheet.Cells[2, selectColStructure], worksheet.Cells[worksheet.Rows.Count, selectColStructure]);
                // Column 11, "Structure", uses the Structure list in H2:H23.
                listFormula = "=" + structureListName;
                range.Validation.Delete();
                range.Validation.Add(XlDVType.xlValidateList,
                                    Type.Missing, Type.Missing, listFormula, Type.Missing);
                range.Validation.ShowError = false;

                // selectClass
                range = worksheet.get_Range(worksheet.Cells[2, selectColClass], worksheet.Cells[worksheet.Rows.Count, selectColClass]);
                // Column 13, "Class", uses the Class list in I2:I7.
                listFormula = "=" + classListName;
                range.Validation.Delete();
                range.Validation.Add(XlDVType.xlValidateList,
                                    Type.Missing, Type.Missing, listFormula, Type.Missing);
                range.Validation.ShowError = false;

                // Save writes every change back to the file that was opened. It is the only save
                // in the program, so an exception before this point discards all edits.
                workbook.Save();

            }
            catch (Exception ex)
            {
                // Every failure inside the try block ends here, including exceptions rethrown by
                // the list helpers. Only the message is printed, and Main then returns normally.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // excel is null when the file check failed, because Excel was never started and
                // there is nothing to close.
                if (excel != null)
                {
                    // Changes were already saved by workbook.Save on success, so closing without
                    // saving either repeats nothing or discards a partial run after an error.
                    object saveChange = false;
                    // workbook is null when Open itself threw, so only the application is quit in
                    // that case.
                    if (workbook != null)
                        workbook.Close(saveChange, misValue, misValue);
                    // Quit asks the hidden Excel instance to close, so no invisible Excel session
                    // is left open by this method.
                    excel.Quit();
                }
            }
        }

        /// <summary>
        /// Writes the Role values into column col of ws: values[i] goes to row i + 1, so the 17
        /// entries fill rows 1 to 17. With col 7 the name covers G2:G17, 16 roles below the title.
        /// </summary>
        private static void createRoleList(ApplicationClass excel, Worksheet ws, int col, String listname)
        {
            try
            {
                String[] values = { "Role values", "Ad Hoc", "Analysis", "Grouping Qualifier", "Identifier", "Key", "Primary Safety",
                                      "Qualifier", "Record Qualifier", "Result Qualifier", "Secondary Efficacy", "Selection",
                                      "Synonym Qualifier", "Tabulations", "Timing", "Topic", "Variable Qualifier"
                                  };
                Microsoft.Office.Interop.Excel.Range range = null;
                for (int i = 0; i < values.Length; i++)
                {
                    range = (Microsoft.Office.Interop.Excel.Range)ws.Cells[i + 1, col];
                    range.Value2 = values[i];
                }

                // The list starts at the 2nd row
                range = ws.get_Range(ws.Cells[2, col], ws.Cells[values.Length, col]);
                // The last row is values.Length because the title takes row 1 and values[i] sits
                // in row i + 1. For 17 entries the named range ends at row 17.
                range.Name = listname;
            }
            catch (Exception ex)
            {
                // Any COM error is passed up to Main's catch, which prints it and closes the
                // workbook unsaved.
                throw ex;
            }
        }

        /// <summary>
        /// Writes the Type values, a title and two entries, into rows 1 to 3 of column col. With
        /// col 6 the name covers F2:F3.
        /// </summary>
        private static void createTypeList(ApplicationClass excel, Worksheet ws, int col, String listname)
        {
            try
            {
                String[] values = { "Type", "Character", "Numeric"
                                  };
                Microsoft.Office.Interop.Excel.Range range = null;
                
                for (int i = 0; i < values.Length; i++)
                {
                    range = (Microsoft.Office.Interop.Excel.Range)ws.Cells[i + 1, col];
                    range.Value2 = values[i];
                }

                // The list starts at the 2nd row
                range = ws.get_Range(ws.Cells[2, col], ws.Cells[values.Length, col]);
                // The name covers rows 2 to values.Length, here 2 to 3, so the drop-down offers
                // exactly the two types and not the title.
                range.Name = listname;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the fixed variable labels below a title in column col, with col 5 giving column
        /// E. The list is written as given, so an entry that appears twice fills two rows and shows
        /// twice in the drop-down.
        /// </summary>
        private static void createVariableLabelList(ApplicationClass excel, Worksheet ws, int col, String listname)
        {
            try
            {
                String[] values = { "Variable Labels", "Unique Subject Identifier", "Study Identifier", 
                                    "Number of Involved Sites", 
                                    "Number of Involved Sites Category",
                                    "Reported Term for the Disease Characteristics",
                                    "Reported Term for the Disease Characteristics",
                                    "Date/Time of Comment",
                                    "Comment Reference",
                                    "Protocol Deviation Term",
                                    "Protocol Deviation Term",
                                    "Death Comment",
                                    "Disposition Term",
                                    "Start Date/Time of Disposition Event",
                                    "Cause of Death Description",
                                    "Age in AGEU at Reference Date/Time",
                                    "Race",
                                    "Study Site Identifier",
                                    "Group ID",
                                    "Name of Actual Treatment",
                                    "Baseline CEA",
                                    "Baseline ECOG P.S. Category",
                                    "Baseline ECOG P.S.",
                                    "Baseline CEA Category",
                                    "Baseline CEA Date",
                                    "Baseline CEA ULN",
                                    "Date/Time of Birth",
                                    "Prior Radiotherapy",
                                    "Start Date/Time of Disposition Event",
                                    "Criterion Met",
                                    "Category for Treatment",
                                    "Intended Dose Regimen",
                                    "Dose Units",
                                    "Start Date/Time of Treatment",
                                    "Result or Finding in Original Units",
                                    "Date/Time of Specimen Collection",
                                    "Reference Range Upper Limit in Orig Unit",
                                    "Sequence Number",
                                    "Date/Time of Measurements",
                                    "Vitals Status",
                                    "Patient No. for Other ECOG Protocol 1",
                                    "Patient No. for Other ECOG Protocol 2",
                                    "Comments Entered by Site",
                                    "Histologic Subtype",
                                    "Date of Diagnosis",
                                    "Enrolled in Other ECOG Protocol 1",
                                    "Enrolled in Other ECOG Protocol 2",
                                    "Therapy Planned for New Cancer",
                                    "Cancer Therapy Prior to the Diagnosis",
                                    "Site of New Cancer",
                                    "Site Code",
                                    "Date First Non-Protocol Therapy Start",
                                    "Reported Name of Drug, Med, or Therapy",
                                    "Reported Name of Drug, Med, or Therapy",
                                    "Reported Name of Drug, Med, or Therapy",
                                    "Verbatim Examination Finding",
                                    "Date/Time of Examination",
                                    "Category for Examination",
                                    "Comment, part 1",
                                    "Comment, part 2",
                                    "Criteria for PD: 20% Incr (EPP)",
                                    "Criteria for PD: New Lesion (EPP)",
                                    "Criteria for PD: Other Specify (EPP)",
                                    "Criteria for PD: Other (EPP)",
                                    "Criteria for PD: Symp Det (EPP)",
                                    "CR First Observed Date (EPP)",
                                    "Confirmed Response",
                                    "Date CR/PR Observed (non-EPP)",
                                    "Date PD Observed",
                                    "New Lesion This Visit (non-EPP)",
                                    "Site of Progression (EPP)",
                                    "PR First Observed Date (EPP)",
                                    "First PD Developed (EPP)",
                                    "Overall Resp Stat This Assess (non-EPP)",
                                    "Date Response/SD Last Documented (EPP)",
                                    "Date of Response Assessment (non-EPP)",
                                    "Overall Resp Status Changed (non-EPP)",
                                    "Symptomatic Deterioration",
                                    "Symptomatic Deterioration Date",
                                    "Symp Deterioration Specify (non-EPP)",
                                    "Satellite",
                                    "Group Number",
                                    "Institution Code",
                                    "Institution Name",
                                    "Name of Substance",
                                    "Start Date/Time of Substance Use",
                                    "Substance Use Consumption",
                                    "End Date/Time of Substance Use",
                                    "Dose Description",
                                    "Dose per Administration",
                                    "End Date/Time of Treatment"
                                  };
                Microsoft.Office.Interop.Excel.Range range = null;

                for (int i = 0; i < values.Length; i++)
                {
                    range = (Microsoft.Office.Interop.Excel.Range)ws.Cells[i + 1, col];
                    range.Value2 = values[i];
                }

                // The list starts at the 2nd row
                range = ws.get_Range(ws.Cells[2, col], ws.Cells[values.Length, col]);
                // The named range covers every label below the title, from row 2 to values.Length,
                // so adding or removing an array entry resizes it automatically.
                range.Name = listname;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the dataset labels below a title in column col, with col 3 giving column C, and
        /// names the rows below the title.
        /// </summary>
        private static void createDatasetLabelList(ApplicationClass excel, Worksheet ws, int col, String listname)
        {
            try
            {
                String[] values = { "Dataset Labels", "Adverse Events", "Autopsy Findings", "Bone Mineral Density(BMD) Data Findings", "Biopsy Findings", 
                                      "Concomitans Meds Interventions", "Comment Special Purpose", "Compliance Findings",
                                      "Disease Characteristic Findings", 
                                      "Demographic Special Purpose",
                                      "Disease Response Findings", 
                                      "Disposition Events",
                                      "Protocol Deviations Findings",
                                      "Diary Data Findings",
                                      "EEG Findings",
                                      "Exposure Interventions",
                                      "Family History Events",
                                      "Healthcare Resource Utilization Findings",
                                      "Inclusion/ Exclusion Findings",
                                      "Imaging Findings",
                                      "Laboratory Data Findings",
                                      "Microbiology Findings",
                                      "Medical History Events",
                                      "Meal Data Interventions",
                                      "Neurological Exam Findings",
                                      "Organ Measurements Findings",
                                      "PK Concentration Findings",
                                      "Physical Exam Findings",
                                      "PK Parameters Findings",
                                      "Questionnaires Findings",
                                      "Subject Characteristics Findings",
                                      "Suject Elements Study Design",
                                      "Surgery Interventions",
                                      "Skin Test Findings",
                                      "Sleep(Polysomnography) Data Findings",
                                      "Signs and Symptoms Findings or Events",
                                      "Stress(Exercise) Test Data Findings",
                                      "Substance Use Interventions",
                                      "Subject Visits Trial Design",
                                      "Trial Arms Trial Design",
                                      "Trial Elements Trial Design",
                                      "Trial Inclusion/Exclusion Criteria Trial Design",
                                      "Trial Visits Trial Design",
                                      "Vital Sign Findings"
                                  };
                Microsoft.Office.Interop.Excel.Range range = null;

                for (int i = 0; i < values.Length; i++)
                {
                    range = (Microsoft.Office.Interop.Excel.Range)ws.Cells[i + 1, col];
                    range.Value2 = values[i];
                }

                // The list starts at the 2nd row
                range = ws.get_Range(ws.Cells[2, col], ws.Cells[values.Length, col]);
                // The range ends at row values.Length, so the name always matches the array's
                // length with the title excluded.
                range.Name = listname;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the dataset codes below a title in column col. With col 2 the 47 entries fill
        /// B1:B47, and the name covers B2:B47, which are the 46 codes.
        /// </summary>
        private static void createDatasetList(ApplicationClass excel, Worksheet ws, int col, String listname)
        {
            try
            {
                String[] values = { "CDISC Dataset", "AE", "AU", "BM", "BR", "CM", "CO", "CP", "DC", "DM", "DR",
                                      "DS", "DV", "DY", "EE", "EG", "EX", "FH", "HU", "IE", "IM", "LB", "MB", "MH",
                                      "ML", "NE", "OM", "PC", "PE", "PP", "QS", "SC", "SE", "SG", "SK", "SL", "SS",
                                      "ST", "SU", "SV", "TA", "TE", "TI", "TV", "VS", "SUPPQUAL", "RELREC"
                                  };
                Microsoft.Office.Interop.Excel.Range range = null;

                for (int i = 0; i < values.Length; i++)
                {
                    range = (Microsoft.Office.Interop.Excel.Range)ws.Cells[i + 1, col];
                    range.Value2 = values[i];
                }

                // The list starts at the 2nd row
                range = ws.get_Range(ws.Cells[2, col], ws.Cells[values.Length, col]);
                // This name is what the "=Datasets" validation on column 3 of _DEFINE1 refers to.
                range.Name = listname;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the variable names below a title in column col, with col 4 giving column D, and
        /// names the rows below the title.
        /// </summary>
        private static void createVariableList(ApplicationClass excel, Worksheet ws, int col, String listname)
        {
            try
            {
                String[] values = { "CDISC Variables", "USUBJID", "STUDYID", "NSITE", "NSITEC", "DCTERM", "CODTC", "COREF",
                                      "DVTERM", "COMMENT", "DSTERM", "DSSTDTC", "DTHDESC", "AGE", "RACE", "SITEID", "EXGRPID",
                                      "EXTRT", "BASECEA", "BASEECC", "BASEECOG", "BCEACAT", "BCEADT", "BCEAULN", "BRTHDTC",
                                      "PRIRADIO", "IEORRES", "EXCAT", "EXDOSRGM", "EXDOSU", "EXSTDTC", "LBORRES",
                                      "LBDTC", "LBORNRHI", "LBSEQ", "VSDTC", "VSSTAT", "VSORRRES", "VSSEQ",
                                      "CASENO1", "CASENO2", "COMT_NPC", "HISTTYP", "NPCADT", "PROTOTH1", "PROTOTH2", "RXPLAN",
                                      "RXPRIOR", "SITE", "SITECD", "TRT3DT", "CMTRT",
                                      "PEORRES", "PEDTC", "PECAT", "PESEQ",
                                      "COMMENT1", "COMMENT2", "CPDINC", "CPDNL",
                                      "CPDOSP", "CPDOTH", "CPDSD", "CRDT", "CRPR", "CRPRDT", "DTPROG", "NLES", "PDSIT",
                                      "PRDT", "PRG", "RESP", "RSDDT", "RSPASDT", "STATCH", "SYMPDET", "SYMPDT", "SYMPSP",
                                      "AFFILNUM", "GRPNUM", "SITECODE", "SITENM",
                                      "SUTRT", "SUSTDTC", "SUDOSE", "SUENDTC",
                                      "AESEQ", "EXDOS", "EXSEQ", "EXDOSE", "EXENDTC", "CMSEQ"
                                  };
                Microsoft.Office.Interop.Excel.Range range = null;


                for (int i = 0; i < values.Length; i++)
                {
                    range = (Microsoft.Office.Interop.Excel.Range)ws.Cells[i + 1, col];
                    range.Value2 = values[i];
                }

                // The list starts at the 2nd row
                range = ws.get_Range(ws.Cells[2, col], ws.Cells[values.Length, col]);
                // This name is what the "=Variables" validation on column 5 of _DEFINE1 refers to;
                // entries are written in array order.
                range.Name = listname;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the structure descriptions below a title in column col. With col 8 the 23 entries
        /// fill H1:H23, and the name covers H2:H23, which are the 22 descriptions.
        /// </summary>
        private static void createStructureList(ApplicationClass excel, Worksheet ws, int col, String listname)
        {
            try
            {
                String[] values = { "Structure values", "One record per accountability observation",
                                      "One record per body system per visit per subject",
                                      "One record per characteristic per subject",
                                      "One record per comment per subject",
                                      "One record per constant dosing interval per subject",
                                      "One record per disposition status or protocol milestone per subject",
                                      "One record per ECG observation per time point per visit per subject",
                                      "One record per element",
                                      "One record per element per arm",
                                      "One record per event per subject",
                                      "One record per I/E criteria not met per subject",
                                      "One record per I/E criterion",
                                      "One record per lab test per time point per visit subject",
                                      "One record per medical history event per subject",
                                      "One record per medication intervention episode per subject",
                                      "One record per parameter value",
                                      "One record per planned visit per arm",
                                      "One record per qualifier value",
                                      "One record per question per time point per vsit per subject",
                                      "One record per subject",
                                      "One record per subject per actual visit",
                                      "One record per vital sign measurement per time point per visit per subject"
                                  };
                Microsoft.Office.Interop.Excel.Range range = null;

                for (int i = 0; i < values.Length; i++)
                {
                    range = (Microsoft.Office.Interop.Excel.Range)ws.Cells[i + 1, col];
                    range.Value2 = values[i];
                }

                // The list starts at the 2nd row
                range = ws.get_Range(ws.Cells[2, col], ws.Cells[values.Length, col]);
                // This name is what the "=Structure" validation on column 11 of _DEFINE1 refers
                // to.
                range.Name = listname;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the class values below a title in column col. With col 9 the 7 entries fill
        /// I1:I7, and the name covers the 6 classes in I2:I7.
        /// </summary>
        private static void createClassList(ApplicationClass excel, Worksheet ws, int col, String listname)
        {
            try
            {
                String[] values = { "Class values", "TRIAL DESIGN", "SPECIAL PURPOSE", "INTERVENTIONS", "EVENTS", "FINDINGS", "RELATED"
                                  };
                Microsoft.Office.Interop.Excel.Range range = null;

                for (int i = 0; i < values.Length; i++)
                {
                    range = (Microsoft.Office.Interop.Excel.Range)ws.Cells[i + 1, col];
                    range.Value2 = values[i];
                }

                // The list starts at the 2nd row
                range = ws.get_Range(ws.Cells[2, col], ws.Cells[values.Length, col]);
                // This name is what the "=Class" validation on column 13 of _DEFINE1 refers to.
                range.Name = listname;
            }
            catch (Exception ex)
            {
                // Errors go up to Main, where they are printed and the workbook is closed without
                // saving.
                throw ex;
            }
        }

    }

}

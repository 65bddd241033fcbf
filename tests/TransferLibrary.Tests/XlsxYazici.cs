/*
 * Builds a minimal one-sheet xlsx package in the temp folder so the tests can feed the readers
 * real spreadsheets. Yaz turns each row array into a sheet XML row, cell by cell. It then writes
 * that sheet into a zip, together with fixed workbook, relationship, content-type and style parts,
 * through Ekle. It returns the new file's path, and the caller deletes the file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Text;

namespace TransferLibrary.Tests
{
    /// <summary>
    /// Writes a one-sheet .xlsx: numbers as number cells, dates as date cells, anything else as
    /// text, null as no cell.
    /// </summary>
    static class XlsxYazici
    {
        /// <summary>
        /// uzanti changes only the file name; the contents are an xlsx package whatever the
        /// extension.
        /// </summary>
        public static string Yaz(object[][] satirlar, string uzanti = ".xlsx")
        {
            string yol = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + uzanti);
            StringBuilder sayfa = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int r = 0; r < satirlar.Length; r++)
            {
                // Row numbers are 1-based, so the array's first row is sheet row 1.
                sayfa.Append("<row r=\"" + (r + 1) + "\">");
                for (int c = 0; c < satirlar[r].Length; c++)
                {
                    object deger = satirlar[r][c];
                    // Column letters count up from A by position, so a single letter covers at
                    // most 26 columns and the widest rows here have 21. For r = 1, c = 2 this
                    // gives C2.
                    string hucre = (char)('A' + c) + (r + 1).ToString();
                    // s="1" points at the second cellXfs entry in styles.xml, built-in number
                    // format 14, so the cell is styled as a date, not a plain number.
                    string stil = deger is DateTime ? " s=\"1\"" : "";
                    if (deger is DateTime)
                        deger = ((DateTime)deger).ToOADate();
                    // Numbers use the invariant culture, so 850.5 is written with a point even
                    // under the tests' tr-TR culture. Other non-null values become XML-escaped
                    // inline strings. A null writes no cell, and because every cell carries its
                    // own reference, later cells keep their columns.
                    if (deger is int || deger is double || deger is decimal)
                        sayfa.Append("<c r=\"" + hucre + "\"" + stil + "><v>" + Convert.ToString(deger, System.Globalization.CultureInfo.InvariantCulture) + "</v></c>");
                    else if (deger != null)
                        sayfa.Append("<c r=\"" + hucre + "\" t=\"inlineStr\"><is><t>" + SecurityElement.Escape(deger.ToString()) + "</t></is></c>");
                }
                sayfa.Append("</row>");
            }
            sayfa.Append("</sheetData></worksheet>");

            // The archive is completed when it is disposed, so the path is returned only after the
            // using block ends.
            using (ZipArchive zip = ZipFile.Open(yol, ZipArchiveMode.Create))
            {
                // The content types register the workbook, sheet and style parts. The two rels
                // parts link the package to the workbook, and the workbook to sheet1 and styles.
                Ekle(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/><Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/></Types>");
                Ekle(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                // The workbook has one sheet, named Sayfa1.
                Ekle(zip, "xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sayfa1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Ekle(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/><Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles\" Target=\"styles.xml\"/></Relationships>");
                Ekle(zip, "xl/styles.xml", "<styleSheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><cellXfs count=\"2\"><xf numFmtId=\"0\"/><xf numFmtId=\"14\" applyNumberFormat=\"1\"/></cellXfs></styleSheet>");
                Ekle(zip, "xl/worksheets/sheet1.xml", sayfa.ToString());
            }
            return yol;
        }

        static void Ekle(ZipArchive zip, string ad, string icerik)
        {
            // Each part is written as UTF-8 without a byte order mark.
            using (StreamWriter yazici = new StreamWriter(zip.CreateEntry(ad).Open(), new UTF8Encoding(false)))
                yazici.Write(icerik);
        }
    }
}

/*
 * Measures CMYK ink coverage of a PDF. For each page, ConvertPdf runs the bundled Ghostscript with
 * the tiffsep device, which writes one grayscale TIFF per ink into the temp folder. Every pixel of
 * those TIFFs is read as an ink percentage and added to per-page averages and to two bucket
 * histograms per ink, all kept in the public fields. The accumulators are only zeroed in the
 * constructor, so each instance serves a single ConvertPdf call, and the form's cancelProcess flag
 * is polled between pages. After cleanup the run builds an encrypted, hash-suffixed code from the
 * fine histogram and the page geometry, then writes whichever CSV or text outputs the form has
 * enabled.
 */
using System;
using System.IO;
using System.Diagnostics;
using iTextSharp.text.pdf;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace CymeZa
{
    public class PDFConvertor
    {
        public System.IO.FileInfo file_z;
        /// <summary>
        /// Filled from the PDF reader; PobierzKod rejects values outside 1..9999 because the code
        /// reserves four digits for it.
        /// </summary>
        public int page_count;
        /// <summary>
        /// Size in millimetres of the largest-area page, which ConvertPdf picks through the area
        /// field; PobierzKod accepts 1..999 so it fits three digits.
        /// </summary>
        public int width;
        public int height;
        public int width_current;
        public int height_current;
        /// <summary>
        /// Size of page 1 in millimetres, the reference that differentPages compares every later
        /// page against.
        /// </summary>
        public int width_first;
        public int height_first;
        /// <summary>
        /// Largest page area found so far, in square points; it starts at 0 so the first page with
        /// a nonzero size always sets width and height.
        /// </summary>
        public float area;

        /// <summary>
        /// Pixel count of the most recently read separation bitmap, used to turn a page's ink sums
        /// into averages.
        /// </summary>
        public int bitmap_size;
        public int pixel_count;

        /// <summary>
        /// Per-page average coverage of each ink, in percent; after the page loop only the last
        /// page's rounded values remain.
        /// </summary>
        public double cyan;
        public double magenta;
        public double yellow;
        public double black;

        public double cyan_csv;
        public double magenta_csv;
        public double yellow_csv;
        public double black_csv;
        public double sum;
        public double sum_csv;
        public double sum_w;
        public double sum_w_csv;
        /// <summary>
        /// Sum of per-page averages during the loop, divided by page_count and rounded to two
        /// decimals once the loop completes without cancel.
        /// </summary>
        public double CyanAverage;
        public double MagentaAverage;
        public double YellowAverage;
        public double BlackAverage;

        /// <summary>
        /// Suffixes that tiffsep appends to the output name for each process ink; they also serve
        /// as the switch labels in the pixel loop and as the file names that cleanup deletes.
        /// </summary>
        public string[] colors = { "(Cyan)", "(Magenta)", "(Yellow)", "(Black)" };
        public string workFile;
        public string cmyk_profile;
        /// <summary>
        /// Full path of the source PDF, written as the first column of every CSV row.
        /// </summary>
        public string sciezka_pliku = "";

        public Form1 form;

        /// <summary>
        /// Set only when all pages were measured without cancel; every output method and the code
        /// export check it, so a cancelled or failed run writes nothing.
        /// </summary>
        public bool end = false;

        public Bitmap bitmap;
        public iTextSharp.text.Rectangle size;
        /// <summary>
        /// Becomes true if any page differs from page 1 by more than 1 mm in either dimension;
        /// PobierzKod then shows an information message.
        /// </summary>
        public bool differentPage = false;
        public iTextSharp.text.pdf.PdfReader pdfReader;
        /// <summary>
        /// Leading digit of the version string passed to the constructor, appended as the last
        /// character of the plain code.
        /// </summary>
        public int version;
        /// <summary>
        /// Passphrase that DecryptFile turns into the key and IV used to decrypt the bundled colour
        /// profile.
        /// </summary>
        private string password = "Lb4#dY9w";

        /// <summary>
        /// Coarse histogram: pixel counts per ink across the six buckets of FindRange, where index
        /// 0 holds pixels with no ink.
        /// </summary>
        public List<int> statistic_C;
        public List<int> statistic_M;
        public List<int> statistic_Y;
        public List<int> statistic_K;
        public int number_section = 6;
        /// <summary>
        /// Fine histogram: the sum of ink values and the pixel count for each of the twelve buckets
        /// of FindRange10; together they give per-bucket averages and the values encoded in the
        /// code.
        /// </summary>
        public List<double> statistic_10_C_suma;
        public List<double> statistic_10_M_suma;
        public List<double> statistic_10_Y_suma;
        public List<double> statistic_10_K_suma;
        public List<int> statistic_10_C_ilosc;
        public List<int> statistic_10_M_ilosc;
        public List<int> statistic_10_Y_ilosc;
        public List<int> statistic_10_K_ilosc;
        public int number_section_10 = 12;

        /// <summary>
        /// Total pixels read per ink over all pages, the denominator for the percentages in the CSV
        /// files and the code.
        /// </summary>
        public int count_pixel_C;
        public int count_pixel_M;
        public int count_pixel_Y;
        public int count_pixel_K;




        public PDFConvertor(Form1 form, string version)
        {
            this.form = form;
            // Strips any "v" and keeps only the first character, so "v3.1" becomes 3; a non-digit
            // first character makes int.Parse throw.
            this.version = int.Parse(version.Replace("v", "").Substring(0, 1));

            statistic_C = new List<int>();
            statistic_M = new List<int>();
            statistic_Y = new List<int>();
            statistic_K = new List<int>();

            statistic_10_C_suma = new List<double>();
            statistic_10_M_suma = new List<double>();
            statistic_10_Y_suma = new List<double>();
            statistic_10_K_suma = new List<double>();

            statistic_10_C_ilosc = new List<int>();
            statistic_10_M_ilosc = new List<int>();
            statistic_10_Y_ilosc = new List<int>();
            statistic_10_K_ilosc = new List<int>();

            // The histogram lists must hold one zero per bucket before ConvertPdf indexes them by
            // bucket number.
            initStatistic();
        }

        public void ConvertPdf(string sourceFileName, ImageFormat outPutImageFormat)
        {
            Random random = new Random();
            Process proc = Process.GetCurrentProcess();
            // The random number and process id make the temp names differ between runs that happen
            // at the same time; the same applies to workFile below.
            cmyk_profile = Path.GetTempPath() + "cmyk_profile_" + random.Next(0, 1000000000) + proc.Id + ".icm";
            // Decrypts lab_data.dat from the program folder into the temp profile that Ghostscript
            // receives as its output ICC profile.
            DecryptFile(Application.StartupPath + @"\lab_data.dat", cmyk_profile, password);
            string file_tmp = "pomiar_koloru_tmp" + random.Next(0, 1000000000) + proc.Id;
            workFile = Path.GetTempPath() + file_tmp;

            try
            {
                // Removes any leftover files carrying this run's prefix; failures are ignored
                // because the files are only scratch output.
                string[] pliki = Directory.GetFiles(Path.GetTempPath(), file_tmp + "*");
                foreach (string item in pliki)
                {
                    System.IO.File.Delete(item);
                }
            }
            catch
            {
            }

            this.file_z = new System.IO.FileInfo(sourceFileName);
            sciezka_pliku = this.file_z.FullName;

            // If cancel was already requested, measuring is skipped, end stays false, and only
            // cleanup and the empty output calls run.
            if (!form.cancelProcess)
            {
                try
                {
                    // A file that iText cannot open as a PDF reports ErrorFile, deletes the temp
                    // files and ends the run before any output is written.
                    this.pdfReader = new iTextSharp.text.pdf.PdfReader(this.file_z.FullName);
                }
                catch
                {
                    form.exportErrorResult(form.rm.GetString("ErrorFile"));
                    Dispose();
                    return;
                }

                this.page_count = this.pdfReader.NumberOfPages;
                form.setMaximumProgresBar(this.page_count);
                pdfReader.Close();

                // Page 1 gives the reference size: a 595 × 842 pt page becomes 210 × 297 mm after
                // conversion and rounding.
                this.size = this.pdfReader.GetPageSize(1);
                this.width_first = Convert.ToInt32(Math.Round(punkty_na_mm(this.size.Width), 0));
                this.height_first = Convert.ToInt32(Math.Round(punkty_na_mm(this.size.Height), 0));

                for (int i = 1; i <= this.page_count; i++)
                {
                    // Leaving the loop on cancel keeps end false, so the averages are not
                    // finalised and no results are exported.
                    if (form.cancelProcess) break;

                    this.size = this.pdfReader.GetPageSize(i);
                    this.width_current = Convert.ToInt32(Math.Round(punkty_na_mm(this.size.Width), 0));
                    this.height_current = Convert.ToInt32(Math.Round(punkty_na_mm(this.size.Height), 0));

                    // Once set, differentPage stays true for the rest of the document.
                    if (differentPages()) differentPage = true;

                    // Keeps the millimetre size of the page with the largest area, so a mixed
                    // document reports its biggest page.
                    if (area < this.size.Width * this.size.Height)
                    {
                        area = this.size.Width * this.size.Height;
                        this.width = width_current;
                        this.height = height_current;
                    }

                    form.progressChanging(i);

                    Process proces = new Process();
                    proces.StartInfo.UseShellExecute = false;
                    proces.StartInfo.FileName = Application.StartupPath + @"\gs\gswin32c.exe";
                    // Renders only page i at 50 dpi with the tiffsep device, which writes one
                    // grayscale TIFF per separation named after workFile; the fixed low resolution
                    // keeps the per-pixel loop small.
                    proces.StartInfo.Arguments = "-dRenderIntent=1 -dKPreserve=1 -sOutputICCProfile=\"" + cmyk_profile + "\" -dBATCH -dNOPAUSE -q -sDEVICE=tiffsep -dFirstPage=" + i + " -dLastPage=" + i + " -sOutputFile=\"" + workFile + "\" -r50 \"" + sourceFileName + "\"";
                    proces.StartInfo.CreateNoWindow = true;
                    proces.Start();
                    // The separation files have to be complete before the code counts and opens
                    // them.
                    proces.WaitForExit();
                    proces.Dispose();

                    // Counts the separation files Ghostscript produced for this name. Any number
                    // other than the four process inks, whether extra or missing files, ends the
                    // run with ErrorCMYK.
                    int count_tmp = System.IO.Directory.GetFiles(Path.GetTempPath(), file_tmp + "(*").Length;
                    if (count_tmp != colors.Length)
                    {
                        form.exportErrorResult(form.rm.GetString("ErrorCMYK"));
                        Dispose();
                        return;
                    }

                    // The page sums are reset here, while the histograms and pixel counters keep
                    // adding up across pages.
                    this.cyan = 0.0;
                    this.magenta = 0.0;
                    this.yellow = 0.0;
                    this.black = 0.0;

                    foreach (string item in colors)
                    {
                        // Both the profile and this ink's TIFF must exist; if either is gone the
                        // run stops with ErrorTmp.
                        if (!System.IO.File.Exists(cmyk_profile) || !System.IO.File.Exists(workFile + item + ".tif"))
                        {
                            form.exportErrorResult(form.rm.GetString("ErrorTmp"));
                            Dispose();
                            return;
                        }

                        using (FileStream stream = new System.IO.FileStream(workFile + item + ".tif", System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            this.bitmap = new System.Drawing.Bitmap(stream);

                            UnsafeBitmap unsBitmap = new UnsafeBitmap(bitmap);
                            unsBitmap.LockBitmap();

                            stream.Close();

                            bitmap_size = bitmap.Width * bitmap.Height;
                            // Adds up pixels over every separation of every page.
                            pixel_count += bitmap_size;
                            for (int y = 0; y < bitmap.Height; y++)
                            {
                                for (int x = 0; x < bitmap.Width; x++)
                                {
                                    PixelData pixel = unsBitmap.GetPixel(x, y);
                                    // Turns the gray level into ink percent: white (255,255,255)
                                    // gives 0 and black gives 100. A mid gray of 128 gives 100 −
                                    // 128/255·100 ≈ 49.8.
                                    double pixel_value = 100.0 - ((pixel.red + pixel.green + pixel.blue) / 3.0 / 255.0 * 100.0);

                                    // Both bucket indexes are computed once per pixel and then
                                    // added to the histograms of whichever ink this file belongs
                                    // to.
                                    int sekcja = FindRange(pixel_value);
                                    int sekcja_10 = FindRange10(pixel_value);

                                    switch (item)
                                    {
                                        case "(Cyan)":
                                            this.cyan += pixel_value;
                                            statistic_C[sekcja]++;
                                            statistic_10_C_suma[sekcja_10] += pixel_value;
                                            statistic_10_C_ilosc[sekcja_10]++;
                                            count_pixel_C++;
                                            break;
                                        case "(Magenta)":
                                            this.magenta += pixel_value;
                                            statistic_M[sekcja]++;
                                            statistic_10_M_suma[sekcja_10] += pixel_value;
                                            statistic_10_M_ilosc[sekcja_10]++;
                                            count_pixel_M++;
                                            break;
                                        case "(Yellow)":
                                            this.yellow += pixel_value;
                                            statistic_Y[sekcja]++;
                                            statistic_10_Y_suma[sekcja_10] += pixel_value;
                                            statistic_10_Y_ilosc[sekcja_10]++;
                                            count_pixel_Y++;
                                            break;
                                        case "(Black)":
                                            this.black += pixel_value;
                                            statistic_K[sekcja]++;
                                            statistic_10_K_suma[sekcja_10] += pixel_value;
                                            statistic_10_K_ilosc[sekcja_10]++;
                                            count_pixel_K++;
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            unsBitmap.UnlockBitmap();
                            bitmap.Dispose();
                        }
                    }
                    // The four separations of a page come from one render, so the last bitmap's
                    // pixel count divides every ink's sum. For example, a cyan sum of 20 000 over
                    // 1 000 pixels averages 20 %.
                    this.cyan /= bitmap_size;
                    this.magenta /= bitmap_size;
                    this.yellow /= bitmap_size;
                    this.black /= bitmap_size;

                    this.CyanAverage += this.cyan;
                    this.MagentaAverage += this.magenta;
                    this.YellowAverage += this.yellow;
                    this.BlackAverage += this.black;


                    // Rounding happens after the unrounded values have been added to the averages,
                    // so the document means keep their precision. The sum is the page's total
                    // coverage, e.g. 20+30+10+50 = 110.
                    this.cyan = Math.Round(this.cyan, 0);
                    this.magenta = Math.Round(this.magenta, 0);
                    this.yellow = Math.Round(this.yellow, 0);
                    this.black = Math.Round(this.black, 0);
                    this.sum = Math.Round(cyan + magenta + yellow + black, 0);
                }
                if (!form.cancelProcess)
                {
                    // The document average is the mean of per-page averages, not weighted by page
                    // size: pages with cyan 10 and 30 give 20.
                    this.CyanAverage /= page_count;
                    this.MagentaAverage /= page_count;
                    this.YellowAverage /= page_count;
                    this.BlackAverage /= page_count;
                    this.CyanAverage = Math.Round(this.CyanAverage, 2);
                    this.MagentaAverage = Math.Round(this.MagentaAverage, 2);
                    this.YellowAverage = Math.Round(this.YellowAverage, 2);
                    this.BlackAverage = Math.Round(this.BlackAverage, 2);
                    end = true;
                }
            }

            // Temp files are deleted before the outputs run; the outputs use only the fields in
            // memory.
            Dispose();

            // PobierzKod runs even after a cancel or error, but it exports the code to the form
            // only when end is true; the writers below check end as well.
            string kod = PobierzKod();
            SaveSummaryCsv();
            ZapiszDoCSVPrzedzialy();
            ZapiszDoCSVPrzedzialy10();
            ZapiszDoCSVPrzedzialySrednia();
            ZapiszKodDoPliku(kod, file_z);

            // When any CSV output is configured, the application exits once this file has been
            // processed.
            if(form.zrzuc_pokrycie_do_pliku != "" || form.zapisz_przedzialy != "" || form.zapisz_przedzialy_10 != "" || form.zapisz_przedzialy_10_srednia != "")
            {
                Application.Exit();
            }
        }
        /// <summary>
        /// Appends one zero per bucket, 6 for the coarse lists and 12 for the fine ones; calling it
        /// again would lengthen the lists past the bucket counts.
        /// </summary>
        public void initStatistic()
        {
            for (int i = 0; i < number_section; i++)
            {
                statistic_C.Add(0);
                statistic_M.Add(0);
                statistic_Y.Add(0);
                statistic_K.Add(0);
            }

            for (int i = 0; i < number_section_10; i++)
            {
                statistic_10_C_suma.Add(0.0);
                statistic_10_M_suma.Add(0.0);
                statistic_10_Y_suma.Add(0.0);
                statistic_10_K_suma.Add(0.0);

                statistic_10_C_ilosc.Add(0);
                statistic_10_M_ilosc.Add(0);
                statistic_10_Y_ilosc.Add(0);
                statistic_10_K_ilosc.Add(0);
            }
        }
        /// <summary>
        /// Maps an ink percentage to a coarse bucket. Exactly 0 goes to bucket 0, (0,20) to 1, then
        /// steps of 20 up to bucket 5 for 80..100 inclusive. For example 10 → 1 and 100 → 5;
        /// anything outside 0..100 also falls to 0.
        /// </summary>
        public int FindRange(double pixel_value)
        {
            int przedzial = 0;
            if (pixel_value > 0 && pixel_value < 20)
            {
                przedzial = 1;
            }
            else if (pixel_value >= 20 && pixel_value < 40)
            {
                przedzial = 2;
            }
            else if (pixel_value >= 40 && pixel_value < 60)
            {
                przedzial = 3;
            }
            else if (pixel_value >= 60 && pixel_value < 80)
            {
                przedzial = 4;
            }
            else if (pixel_value >= 80 && pixel_value <= 100)
            {
                przedzial = 5;
            }

            return przedzial;
        }
        /// <summary>
        /// Maps an ink percentage to one of twelve fine buckets. Values below 0.001 (blank) go to
        /// 0, 0.001..5 to 1, 5..10 to 2, then steps of 10 up to bucket 11 for 90..100 inclusive;
        /// for example 95 → 11.
        /// </summary>
        public int FindRange10(double pixel_value)
        {
            int przedzial = 0;
            if (pixel_value >= 0.001 && pixel_value < 5)
            {
                przedzial = 1;
            }
            else if (pixel_value >= 5 && pixel_value < 10)
            {
                przedzial = 2;
            }
            else if (pixel_value >= 10 && pixel_value < 20)
            {
                przedzial = 3;
            }
            else if (pixel_value >= 20 && pixel_value < 30)
            {
                przedzial = 4;
            }
            else if (pixel_value >= 30 && pixel_value < 40)
            {
                przedzial = 5;
            }
            else if (pixel_value >= 40 && pixel_value < 50)
            {
                przedzial = 6;
            }
            else if (pixel_value >= 50 && pixel_value < 60)
            {
                przedzial = 7;
            }
            else if (pixel_value >= 60 && pixel_value < 70)
            {
                przedzial = 8;
            }
            else if (pixel_value >= 70 && pixel_value < 80)
            {
                przedzial = 9;
            }
            else if (pixel_value >= 80 && pixel_value < 90)
            {
                przedzial = 10;
            }
            else if (pixel_value >= 90 && pixel_value <= 100)
            {
                przedzial = 11;
            }

            return przedzial;
        }

        /// <summary>
        /// Builds the result code: 192 digits from the fine histogram (12 buckets × 4 inks × 4
        /// digits), 4 digits of page count, 3 each of width and height, an 8-digit date, 11 digits
        /// of file size and the version digit. The plain text is then encrypted and a 12-character
        /// hash is appended.
        /// </summary>
        public string PobierzKod()
        {
            string kod = "";
            // The range checks mirror the fixed field widths; a failure reports an error and
            // returns an empty code.
            if (page_count <= 0 || page_count > 9999)
            {
                form.exportErrorResult(form.rm.GetString("ErrorPageCount"));
                return "";
            }

            if (width <= 0 || width > 999)
            {
                form.exportErrorResult(form.rm.GetString("ErrorPageWidth"));
                return "";
            }

            if (height <= 0 || height > 999)
            {
                form.exportErrorResult(form.rm.GetString("ErrorPageHeight"));
                return "";
            }

            if (differentPage)
            {
                form.exportInfoResult(form.rm.GetString("ErrorPageSize"));
            }

            double c;
            double m;
            double ye;
            double k;

            string cc = "";
            string mc = "";
            string yc = "";
            string kc = "";
            // en-US formatting keeps "." as the decimal mark, so stripping it leaves hundredths as
            // an integer in any UI culture.
            CultureInfo invariantCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            for (int i = 0; i < number_section_10; i++)
            {
                // Bucket sum / bucket count × bucket count / ink total reduces to bucket sum / ink
                // total. For example 500 over 10 pixels with 1 000 cyan pixels gives 50 × 0.01 =
                // 0.5.
                c = statistic_10_C_suma[i] / statistic_10_C_ilosc[i] * ((double)statistic_10_C_ilosc[i] / count_pixel_C);
                m = statistic_10_M_suma[i] / statistic_10_M_ilosc[i] * ((double)statistic_10_M_ilosc[i] / count_pixel_M);
                ye = statistic_10_Y_suma[i] / statistic_10_Y_ilosc[i] * ((double)statistic_10_Y_ilosc[i] / count_pixel_Y);
                k = statistic_10_K_suma[i] / statistic_10_K_ilosc[i] * ((double)statistic_10_K_ilosc[i] / count_pixel_K);

                // 100.00 would produce five digits (10000), so it is capped at 99.99 to keep the
                // 4-digit field. An empty bucket gives 0/0 = NaN, which the else branch replaces
                // with 0.
                if (c == 100)
                {
                    c = 99.99;
                }
                else if (statistic_10_C_ilosc[i] == 0)
                {
                    c = 0.00;
                }

                if (m == 100)
                {
                    m = 99.99;
                }
                else if (statistic_10_M_ilosc[i] == 0)
                {
                    m = 0.00;
                }

                if (ye == 100)
                {
                    ye = 99.99;
                }
                else if (statistic_10_Y_ilosc[i] == 0)
                {
                    ye = 0.00;
                }

                if (k == 100)
                {
                    k = 99.99;
                }
                else if (statistic_10_K_ilosc[i] == 0)
                {
                    k = 0.00;
                }

                // For example 12.34 → "12.34" → 1234 → "1234", and 0.5 → "0.50" → 50 → "0050".
                cc += dopelnij_zerami(System.Convert.ToDouble(c.ToString("F2", invariantCulture).Replace(".", "").Replace(",", "")), 4);
                mc += dopelnij_zerami(System.Convert.ToDouble(m.ToString("F2", invariantCulture).Replace(".", "").Replace(",", "")), 4);
                yc += dopelnij_zerami(System.Convert.ToDouble(ye.ToString("F2", invariantCulture).Replace(".", "").Replace(",", "")), 4);
                kc += dopelnij_zerami(System.Convert.ToDouble(k.ToString("F2", invariantCulture).Replace(".", "").Replace(",", "")), 4);
            }

            kod += cc + mc + yc + kc;
            kod += dopelnij_zerami(page_count, 4) + dopelnij_zerami(width, 3) + dopelnij_zerami(height, 3);

            // Local date as yyyyMMdd, always eight characters.
            DateTime dateTime = System.DateTime.Now;
            string generatedDate = dateTime.ToString("yyyyMMdd", invariantCulture);
            kod += generatedDate + dopelnij_zerami(file_z.Length, 11);
            kod += version;

            // The whole plain code is encrypted first, then the hash of the encrypted text is
            // appended, so the hash covers the ciphertext.
            CEncryption encryption = new CEncryption();
            kod = encryption.Encrypt(kod);
            kod += GetHash(kod);
            if (end) form.exportCodeResult(kod);
            return kod;
        }

        /// <summary>
        /// Writes the code next to the source PDF as "&lt;name&gt;_ink_coverage.txt", only when the
        /// form enables it and the run finished.
        /// </summary>
        public void ZapiszKodDoPliku(string kod, System.IO.FileInfo file_z)
        {
            if (form.zapisz_kod_do_pliku && end)
            {
                System.IO.File.WriteAllText(file_z.Directory + "/" + Path.ChangeExtension(file_z.Name, null) + "_ink_coverage.txt", kod);
            }
        }

        /// <summary>
        /// Appends one line per document: path, page count, width, height and the four average
        /// coverages. The averages use "F2" in the current culture, so the decimal mark follows the
        /// system settings.
        /// </summary>
        public void SaveSummaryCsv()
        {
            if (form.zrzuc_pokrycie_do_pliku != "" && end)
            {
                string csvFile = form.zrzuc_pokrycie_do_pliku;
                string csvSeparator = ";";
                string[][] csvDatas = new string[][]
                {
                    new string[] {sciezka_pliku,page_count.ToString(),width.ToString(),height.ToString(),CyanAverage.ToString("F2"),MagentaAverage.ToString("F2"),YellowAverage.ToString("F2"),BlackAverage.ToString("F2")}
                };
                int intCsvDatas_Rows = csvDatas.GetLength(0); StringBuilder Sb_CSVData = new StringBuilder();
                for (int i = 0; i < intCsvDatas_Rows; i++)
                {
                    Sb_CSVData.AppendLine(String.Join(csvSeparator, csvDatas[i]));
                }
                System.IO.File.AppendAllText(csvFile, Sb_CSVData.ToString());
            }
        }

        /// <summary>
        /// Appends one row: the path, then for each ink in C, M, Y, K order the share of its pixels
        /// in each of the 6 coarse buckets, as percentages.
        /// </summary>
        public void ZapiszDoCSVPrzedzialy()
        {
            if (form.zapisz_przedzialy != "" && end)
            {
                string csvFile = form.zapisz_przedzialy;
                string csvSeparator = ";";
                List<string> rekord = new List<string>();
                rekord.Add(sciezka_pliku);

                foreach (int item in statistic_C)
                {
                    double p = ((double)item / count_pixel_C) * 100;
                    rekord.Add(p.ToString("F2"));
                }
                foreach (int item in statistic_M)
                {
                    double p = ((double)item / count_pixel_M) * 100;
                    rekord.Add(p.ToString("F2"));
                }
                foreach (int item in statistic_Y)
                {
                    double p = ((double)item / count_pixel_Y) * 100;
                    rekord.Add(p.ToString("F2"));
                }
                foreach (int item in statistic_K)
                {
                    double p = ((double)item / count_pixel_K) * 100;
                    rekord.Add(p.ToString("F2"));
                }

                string[][] csvDatas = new string[][]
                {                    
                    rekord.ToArray()
                };
                int intCsvDatas_Rows = csvDatas.GetLength(0); StringBuilder Sb_CSVData = new StringBuilder();
                for (int i = 0; i < intCsvDatas_Rows; i++)
                {
                    Sb_CSVData.AppendLine(String.Join(csvSeparator, csvDatas[i]));
                }
                System.IO.File.AppendAllText(csvFile, Sb_CSVData.ToString());
            }
        }

        /// <summary>
        /// Same row layout as the coarse file but with the 12 fine buckets per ink, i.e. the path
        /// plus 48 percentages.
        /// </summary>
        public void ZapiszDoCSVPrzedzialy10()
        {
            if (form.zapisz_przedzialy_10 != "" && end)
            {
                string csvFile = form.zapisz_przedzialy_10;
                string csvSeparator = ";";
                List<string> rekord = new List<string>();
                rekord.Add(sciezka_pliku);

                foreach (int item in statistic_10_C_ilosc)
                {
                    double p = ((double)item / count_pixel_C) * 100;
                    rekord.Add(p.ToString("F2"));
                }
                foreach (int item in statistic_10_M_ilosc)
                {
                    double p = ((double)item / count_pixel_M) * 100;
                    rekord.Add(p.ToString("F2"));
                }
                foreach (int item in statistic_10_Y_ilosc)
                {
                    double p = ((double)item / count_pixel_Y) * 100;
                    rekord.Add(p.ToString("F2"));
                }
                foreach (int item in statistic_10_K_ilosc)
                {
                    double p = ((double)item / count_pixel_K) * 100;
                    rekord.Add(p.ToString("F2"));
                }

                string[][] csvDatas = new string[][]
                {                    
                    rekord.ToArray()
                };
                int intCsvDatas_Rows = csvDatas.GetLength(0); StringBuilder Sb_CSVData = new StringBuilder();
                for (int i = 0; i < intCsvDatas_Rows; i++)
                {
                    Sb_CSVData.AppendLine(String.Join(csvSeparator, csvDatas[i]));
                }
                System.IO.File.AppendAllText(csvFile, Sb_CSVData.ToString());
            }
        }

        /// <summary>
        /// Appends the average ink value inside each fine bucket rather than its share. An empty
        /// bucket gives 0/0 = NaN, which is replaced by 0.
        /// </summary>
        public void ZapiszDoCSVPrzedzialySrednia()
        {
            if (form.zapisz_przedzialy_10_srednia != "" && end)
            {
                string csvFile = form.zapisz_przedzialy_10_srednia;
                string csvSeparator = ";";
                List<string> rekord = new List<string>();
                rekord.Add(sciezka_pliku);

                int index = 0;
                foreach (double item in statistic_10_C_suma)
                {
                    double p = item / statistic_10_C_ilosc[index];

                    if (statistic_10_C_ilosc[index] == 0)
                    {
                        p = 0.0;
                    }

                    rekord.Add(p.ToString("F2"));
                    index++;
                }

                index = 0;
                foreach (double item in statistic_10_M_suma)
                {
                    double p = item / statistic_10_M_ilosc[index];

                    if (statistic_10_M_ilosc[index] == 0)
                    {
                        p = 0.0;
                    }

                    rekord.Add(p.ToString("F2"));
                    index++;
                }

                index = 0;
                foreach (double item in statistic_10_Y_suma)
                {
                    double p = item / statistic_10_Y_ilosc[index];

                    if (statistic_10_Y_ilosc[index] == 0)
                    {
                        p = 0.0;
                    }

                    rekord.Add(p.ToString("F2"));
                    index++;
                }

                index = 0;
                foreach (double item in statistic_10_K_suma)
                {
                    double p = item / statistic_10_K_ilosc[index];

                    if (statistic_10_K_ilosc[index] == 0)
                    {
                        p = 0.0;
                    }

                    rekord.Add(p.ToString("F2"));
                    index++;
                }

                string[][] csvDatas = new string[][]
                {                    
                    rekord.ToArray()
                };
                int intCsvDatas_Rows = csvDatas.GetLength(0); StringBuilder Sb_CSVData = new StringBuilder();
                for (int i = 0; i < intCsvDatas_Rows; i++)
                {
                    Sb_CSVData.AppendLine(String.Join(csvSeparator, csvDatas[i]));
                }
                System.IO.File.AppendAllText(csvFile, Sb_CSVData.ToString());
            }
        }

        /// <summary>
        /// Wraps the input in fixed text, takes the MD5 of its ASCII bytes and returns the first 12
        /// uppercase hex characters, i.e. the first six bytes of the digest.
        /// </summary>
        public string GetHash(string input)
        {
            input = "BF" + input + "PL";
            MD5 md5Hash = MD5.Create();

            // Convert the input string to a byte array and compute the hash. 
            byte[] data = Encoding.ASCII.GetBytes(input);

            // Create a new Stringbuilder to collect the bytes 
            // and create a string. 
            StringBuilder sBuilder = new StringBuilder();

            byte[] hash = md5Hash.ComputeHash(data);


            // Loop through each byte of the hashed data  
            // and format each one as a hexadecimal string. 
            for (int i = 0; i < hash.Length; i++)
            {
                sBuilder.Append(hash[i].ToString("X2"));
            }

            return sBuilder.ToString().Substring(0, 12);
        }

        /// <summary>
        /// Allows a 1 mm difference per dimension: against a 210 mm first page, 209 or 211 count as
        /// the same size and 212 as different.
        /// </summary>
        public bool differentPages()
        {
            bool difPage = false;
            int error = 1;

            if (width_current + error < width_first)
            {
                difPage = true;
            }

            if (width_current - error > width_first)
            {
                difPage = true;
            }

            if (height_current + error < height_first)
            {
                difPage = true;
            }

            if (height_current - error > height_first)
            {
                difPage = true;
            }

            return difPage;
        }

        /// <summary>
        /// 72 points per inch and 25.4 mm per inch: 595 pt × 25.4 / 72 ≈ 209.9 mm.
        /// </summary>
        public static float punkty_na_mm(float wielkoscPT)
        {
            wielkoscPT = (float)(wielkoscPT * 25.4 / 72);
            return wielkoscPT;
        }

        /// <summary>
        /// Truncates to int and formats with a pattern of N zeros, padding on the left: (42, 4) →
        /// "0042". Longer numbers are not cut, so (12345, 4) gives "12345".
        /// </summary>
        public static string dopelnij_zerami(double liczbaDoWypisania, int liczbaZer)
        {
            int numer = (int)liczbaDoWypisania;
            StringBuilder strzera = new StringBuilder(liczbaZer);
            for (int i = 0; i < liczbaZer; i++)
            {
                strzera.Append("0");
            }
            return numer.ToString(strzera.ToString());
        }
        /// <summary>
        /// Counterpart of DecryptFile with the same key scheme; it streams the input through a
        /// Rijndael encryptor into outputFile one byte at a time.
        /// </summary>
        private void EncryptFile(string inputFile, string outputFile, string password)
        {
            UnicodeEncoding UE = new UnicodeEncoding();
            byte[] key = UE.GetBytes(password);

            FileStream fsCrypt = new FileStream(outputFile, FileMode.Create);
            RijndaelManaged RMCrypto = new RijndaelManaged();
            CryptoStream cs = new CryptoStream(fsCrypt, RMCrypto.CreateEncryptor(key, key), CryptoStreamMode.Write);

            FileStream fsIn = new FileStream(inputFile, FileMode.Open);
            int data;
            while ((data = fsIn.ReadByte()) != -1)
            {
                cs.WriteByte((byte)data);
            }
            fsIn.Close();

            cs.Close();
            fsCrypt.Close();
        }
        /// <summary>
        /// The UTF-16 bytes of the password serve as both key and IV. The IV must match Rijndael's
        /// default 16-byte block, so the password has to encode to 16 bytes, which is eight
        /// characters.
        /// </summary>
        private void DecryptFile(string inputFile, string outputFile, string password)
        {
            UnicodeEncoding UE = new UnicodeEncoding();
            byte[] key = UE.GetBytes(password);

            FileStream fsCrypt = new FileStream(inputFile, FileMode.Open, FileAccess.Read);
            RijndaelManaged RMCrypto = new RijndaelManaged();
            CryptoStream cs = new CryptoStream(fsCrypt, RMCrypto.CreateDecryptor(key, key), CryptoStreamMode.Read);
            FileStream fsOut = new FileStream(outputFile, FileMode.Create);

            int data;
            while ((data = cs.ReadByte()) != -1)
            {
                fsOut.WriteByte((byte)data);
            }
            fsOut.Close();
            cs.Close();
            fsCrypt.Close();
        }
        /// <summary>
        /// Runs at garbage collection and repeats the temp cleanup; unlike Dispose it also removes
        /// the composite "&lt;workFile&gt;.tif" and does not touch the form.
        /// </summary>
        ~PDFConvertor()
        {
            try
            {
                if (System.IO.File.Exists(cmyk_profile))
                {
                    System.IO.File.Delete(cmyk_profile);
                }
                if (System.IO.File.Exists(workFile + ".tif"))
                {
                    System.IO.File.Delete(workFile + ".tif");
                }

                foreach (string item in colors)
                {
                    if (System.IO.File.Exists(workFile + item + ".tif"))
                    {
                        System.IO.File.Delete(workFile + item + ".tif");
                    }
                }

                if (System.IO.File.Exists(workFile))
                {
                    System.IO.File.Delete(workFile);
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Called on every exit path of ConvertPdf. Each file is checked before deletion, so
        /// repeated calls do no harm, and the progress bar is always closed through
        /// form.progressEnd.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (System.IO.File.Exists(cmyk_profile))
                {
                    System.IO.File.Delete(cmyk_profile);
                }

                foreach (string item in colors)
                {
                    if (System.IO.File.Exists(workFile + item + ".tif"))
                    {
                        System.IO.File.Delete(workFile + item + ".tif");
                    }
                }
                if (System.IO.File.Exists(workFile))
                {
                    System.IO.File.Delete(workFile);
                }
            }
            catch
            {
            }

            form.progressEnd();
        }
    }

}

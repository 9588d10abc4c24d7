using System;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

// The forms are made and driven from several threads: one test at a time keeps Mono's
// Windows Forms out of each other's way.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CymeZa.Tests
{
    /// <summary>
    /// Makes the test PDFs and measures them through Form1 the way its Shown handler does.
    /// </summary>
    static class Measurement
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "cymeza_tests_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Each page is (width, height, drawing) in points.
        /// </summary>
        public static string MakePdf(string name, params (float width, float height, Action<PdfContentByte> draw)[] pages)
        {
            string path = Temp(name);
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                Document document = new Document(new Rectangle(pages[0].width, pages[0].height));
                PdfWriter writer = PdfWriter.GetInstance(document, stream);
                document.Open();
                foreach (var page in pages)
                {
                    document.SetPageSize(new Rectangle(page.width, page.height));
                    document.NewPage();
                    page.draw(writer.DirectContent);
                }
                document.Close();
            }
            return path;
        }

        /// <summary>
        /// Fills x, y, width, height (points) with c, m, y, k (0 to 1).
        /// </summary>
        public static Action<PdfContentByte> Fill(float x, float y, float width, float height, float c, float m, float ye, float k)
        {
            return cb =>
            {
                cb.SetColorFill(new CmykColor(c, m, ye, k));
                cb.Rectangle(x, y, width, height);
                cb.Fill();
            };
        }

        public static string Temp(string name)
        {
            Directory.CreateDirectory(Folder);
            return Path.Combine(Folder, name);
        }

        /// <summary>
        /// Reads the command line as Form1_Shown does, then measures the document it names and
        /// waits for the end.
        /// </summary>
        public static Form1 Measure(params string[] args)
        {
            Form1 form = new Form1();
            string pdf = form.readCommandLine(new[] { "CymeZa.exe" }.Concat(args).ToArray());
            form.startMeasurement(pdf).Join();
            return form;
        }

        public static string Code(Form1 form)
        {
            return form.Controls["textBoxCode"].Text;
        }

        public static string Message(Form1 form)
        {
            return form.Controls["labelMessage"].Text;
        }

        public static string[] CsvLine(string file)
        {
            return File.ReadAllLines(file).Single().Split(';');
        }
    }
}

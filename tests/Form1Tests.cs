/*
 * Drives Form1 end to end through readCommandLine and startMeasurement, joining the worker thread
 * before reading the controls. It covers cancelling midway, the -code option and four error
 * messages, checking each time which outputs still appear.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;
using static CymeZa.Tests.Measurement;

namespace CymeZa.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void CancelStopsTheRunBeforeTheLastPageWritesNoCsvAndHandsTheButtonsBack()
        {
            // Forty pages make the run last long enough to cancel it between pages.
            var pages = Enumerable.Repeat<(float, float, Action<PdfContentByte>)>((595, 842, Fill(0, 0, 595, 842, 1, 0, 0, 0)), 40).ToArray();
            Form1 form = new Form1();
            string csv = Temp("cancelled.csv");
            Thread run = form.startMeasurement(form.readCommandLine(new[] { "CymeZa.exe", MakePdf("many.pdf", pages), "-coverage", csv }));
            ProgressBar bar = (ProgressBar)form.Controls["progressBar1"];
            while (bar.Value < 2 && run.IsAlive) Thread.Sleep(10);

            Button cancel = (Button)form.Controls["buttonCancel"];
            // OnClick is protected, so it is invoked by reflection to raise Click as a press
            // would; buttonCancel_Click then sets cancelProcess for the worker.
            typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cancel, new object[] { EventArgs.Empty });
            run.Join();

            // progressEnd leaves the bar where it stopped, so a value below 40 shows the run ended
            // before the last page.
            Assert.InRange(bar.Value, 2, 39);
            Assert.Equal("", Code(form));
            // Although -coverage named a file, a cancelled run writes no CSV and shows no code.
            Assert.False(File.Exists(csv));
            Assert.True(form.Controls["buttonOpen"].Enabled);
            Assert.False(cancel.Enabled);
        }

        [Fact]
        public void CodeOptionWritesTheWindowsCodeBesideThePdf()
        {
            string pdf = MakePdf("coded.pdf", (595, 842, Fill(0, 0, 297.5f, 842, 1, 0, 0, 0)));
            Form1 form = Measure(pdf, "-code");

            Assert.NotEqual("", Code(form));
            // The code file takes the PDF's name with "_ink_coverage.txt" and lands in the same
            // folder.
            Assert.Equal(Code(form), File.ReadAllText(Temp("coded_ink_coverage.txt")));
        }

        [Fact]
        public void ErrorPathsShowTheirMessages()
        {
            string text = Temp("text.pdf");
            File.WriteAllText(text, "not a PDF");
            Form1 form = Measure(text);
            Assert.Equal(form.rm.GetString("ErrorFile"), Message(form));

            PdfSpotColor orange = new PdfSpotColor("Orange", 1, new CmykColor(0, 0.5f, 1, 0));
            // A spot colour is rejected with ErrorCMYK, and no code is shown.
            form = Measure(MakePdf("spot.pdf", (595, 842, cb => { cb.SetColorFill(orange, 1); cb.Rectangle(0, 0, 100, 100); cb.Fill(); })));
            Assert.Equal(form.rm.GetString("ErrorCMYK"), Message(form));
            Assert.Equal("", Code(form));

            // A page 2900 points wide gives ErrorPageWidth and no code.
            form = Measure(MakePdf("wide.pdf", (2900, 842, Fill(0, 0, 100, 100, 0, 0, 0, 1))));
            Assert.Equal(form.rm.GetString("ErrorPageWidth"), Message(form));
            Assert.Equal("", Code(form));

            form = Measure(MakePdf("mixed.pdf", (595, 842, Fill(0, 0, 100, 100, 0, 0, 0, 1)), (420, 595, Fill(0, 0, 100, 100, 0, 0, 0, 1))));
            Assert.Equal(form.rm.GetString("ErrorPageSize"), Message(form));
            // Unlike the other errors, pages of different sizes still produce a code alongside
            // ErrorPageSize.
            Assert.NotEqual("", Code(form));
        }
    }
}

/*
 * Checks each CSV file the command line can ask for, then PDFConvertor's helpers on their own.
 * Every CSV test measures the same two-page document and reads the file's single line, whose first
 * field is the PDF path. The helper tests use a fresh Form1 and set PDFConvertor's page-size
 * fields directly.
 */
using System;
using System.Linq;
using Xunit;
using static CymeZa.Tests.Measurement;

namespace CymeZa.Tests
{
    /// <summary>
    /// The CSV files of the command line, on two A4 pages: the left half of page 1 full cyan,
    /// a quarter of page 2 full black.
    /// </summary>
    public class PixelTests
    {
        private static string TwoPages(string name)
        {
            // Page 1 is half cyan (297.5 of 595 points) and page 2 a quarter black (297.5 by 421
            // of 595 by 842). Averaged over the two pages, that gives cyan 25 and black 12.5.
            return MakePdf(name, (595, 842, Fill(0, 0, 297.5f, 842, 1, 0, 0, 0)), (595, 842, Fill(0, 0, 297.5f, 421, 0, 0, 0, 1)));
        }

        private static double[] Values(string[] line)
        {
            // Drops the first field, the document path.
            return line.Skip(1).Select(double.Parse).ToArray();
        }

        private static void EachInkAddsUpTo100(double[] values, int bands)
        {
            for (int ink = 0; ink < 4; ink++)
            {
                // Each ink owns a consecutive block of bands, and that block's shares must sum to
                // 100 to one decimal place.
                Assert.Equal(100, values.Skip(ink * bands).Take(bands).Sum(), 1);
            }
        }

        [Fact]
        public void CoverageAppendsTheAveragesOfTheDocument()
        {
            string pdf = TwoPages("coverage.pdf");
            string csv = Temp("coverage.csv");
            Measure(pdf, "-coverage", csv);

            string[] line = CsvLine(csv);
            // The line starts with the path, the page count and the width and height in
            // millimetres; C, M, Y and K follow.
            Assert.Equal(new[] { pdf, "2", "210", "297" }, line.Take(4));
            double[] cmyk = line.Skip(4).Select(double.Parse).ToArray();
            Assert.Equal(25, cmyk[0], 0.5);
            Assert.Equal(0, cmyk[1]);
            Assert.Equal(0, cmyk[2]);
            Assert.Equal(12.5, cmyk[3], 0.5);
        }

        [Fact]
        public void RangesGiveEachInksSixShares()
        {
            string pdf = TwoPages("ranges.pdf");
            string csv = Temp("ranges.csv");
            Measure(pdf, "-ranges", csv);

            string[] line = CsvLine(csv);
            Assert.Equal(pdf, line[0]);
            double[] values = Values(line);
            Assert.Equal(24, values.Length);
            EachInkAddsUpTo100(values, 6);
            // A quarter of the two pages' area carries full cyan, and FindRange(100) is 5, so
            // cyan's last band holds 25.
            Assert.Equal(25, values[5], 0.5);
        }

        [Fact]
        public void Ranges10GiveEachInksTwelveShares()
        {
            string csv = Temp("ranges10.csv");
            Measure(TwoPages("ranges10.pdf"), "-ranges10", csv);

            double[] values = Values(CsvLine(csv));
            Assert.Equal(48, values.Length);
            EachInkAddsUpTo100(values, 12);
        }

        [Fact]
        public void Ranges10AvgGiveTheMeanInkOfEachBand()
        {
            string csv = Temp("ranges10avg.csv");
            Measure(TwoPages("ranges10avg.pdf"), "-ranges10avg", csv);

            double[] values = Values(CsvLine(csv));
            Assert.Equal(48, values.Length);
            // Every cyan pixel is full strength, so cyan's top band averages 100, while an empty
            // band reports 0.
            Assert.Equal(100, values[11], 0.5);
            Assert.Equal(0, values[5]);
        }

        /// <summary>
        /// Zero alone is band 0, and any ink above zero starts band 1. An ink of 20 opens band 2 of
        /// the six and band 4 of the twelve, and 100 falls in the top bands, 5 and 11.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0)]
        [InlineData(0.001, 1, 1)]
        [InlineData(5, 1, 2)]
        [InlineData(19.9, 1, 3)]
        [InlineData(20, 2, 4)]
        [InlineData(100, 5, 11)]
        public void BandsAtTheirEdges(double ink, int range, int range10)
        {
            PDFConvertor convertor = new PDFConvertor(new Form1(), "v1.0");
            Assert.Equal(range, convertor.FindRange(ink));
            Assert.Equal(range10, convertor.FindRange10(ink));
        }

        [Fact]
        public void PagesDifferOnlyBeyondOneMillimetre()
        {
            PDFConvertor convertor = new PDFConvertor(new Form1(), "v1.0");
            convertor.width_first = 210;
            convertor.height_first = 297;

            convertor.width_current = 211;
            convertor.height_current = 296;
            // Here width and height each differ by 1 mm and still count as the same size. The next
            // two cases differ by 2 mm, in width and then in height, and count as different.
            Assert.False(convertor.differentPages());
            convertor.width_current = 208;
            Assert.True(convertor.differentPages());
            convertor.width_current = 210;
            convertor.height_current = 299;
            Assert.True(convertor.differentPages());
        }

        [Fact]
        public void MillimetresAndZeroPaddedFields()
        {
            // 595 points round to 210 mm, the A4 width.
            Assert.Equal(210, Math.Round(PDFConvertor.punkty_na_mm(595)));
            Assert.Equal("007", PDFConvertor.dopelnij_zerami(7, 3));
            // Padding adds leading zeros but never cuts a number longer than the requested length.
            Assert.Equal("12345", PDFConvertor.dopelnij_zerami(12345, 4));
        }
    }
}

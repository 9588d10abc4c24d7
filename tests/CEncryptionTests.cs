/*
 * Checks that the window's code is a CEncryption output followed by GetHash of that same output.
 * The document is two A4 pages, full cyan then full black, and the expected plaintext is rebuilt
 * field by field.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static CymeZa.Tests.Measurement;

namespace CymeZa.Tests
{
    public class CEncryptionTests
    {
        [Fact]
        public void TheWindowShowsTheEncryptedPlaintextAndItsHash()
        {
            string pdf = MakePdf("code.pdf", (595, 842, Fill(0, 0, 595, 842, 1, 0, 0, 0)), (595, 842, Fill(0, 0, 595, 842, 0, 0, 0, 1)));
            Form1 form = Measure(pdf);

            string half = string.Concat(Enumerable.Repeat("0000", 11)) + "5000";
            string none = string.Concat(Enumerable.Repeat("0000", 12));
            // After the four inks' twelve fields come the page count, the size in millimetres,
            // today's date, the file length padded to eleven digits and the first digit of "v1.0".
            string expected = half + none + none + half + "0002" + "210" + "297"
                + DateTime.Now.ToString("yyyyMMdd") + new FileInfo(pdf).Length.ToString("00000000000") + "1";
            string encrypted = new CEncryption().Encrypt(expected);
            Assert.Equal(encrypted + new PDFConvertor(form, "v1.0").GetHash(encrypted), Code(form));
        }
    }
}

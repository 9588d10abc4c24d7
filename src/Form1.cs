using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace CymeZa
{
    public partial class Form1 : Form
    {
        public bool cancelProcess = false;
        public ResourceManager rm = Properties.Resources.ResourceManager;

        // Set from the command line. An empty file name means that CSV file is not written.
        public string zrzuc_pokrycie_do_pliku = "";
        public string zapisz_przedzialy = "";
        public string zapisz_przedzialy_10 = "";
        public string zapisz_przedzialy_10_srednia = "";
        public bool zapisz_kod_do_pliku = false;

        // PDFConvertor keeps only the first digit, which goes into the code.
        private string version = "v1.0";

        public Form1()
        {
            InitializeComponent();
            this.Text += " " + version;
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            string pdf = readCommandLine(Environment.GetCommandLineArgs());
            if (pdf != "") startMeasurement(pdf);
        }

        /// <summary>
        /// CymeZa.exe [document.pdf] [-coverage FILE] [-ranges FILE] [-ranges10 FILE]
        /// [-ranges10avg FILE] [-code]. args[0] is the program itself. This returns the document
        /// to measure, or "" when none is named.
        /// </summary>
        public string readCommandLine(string[] args)
        {
            string pdf = "";
            for (int i = 1; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-coverage":
                        zrzuc_pokrycie_do_pliku = args[++i];
                        break;
                    case "-ranges":
                        zapisz_przedzialy = args[++i];
                        break;
                    case "-ranges10":
                        zapisz_przedzialy_10 = args[++i];
                        break;
                    case "-ranges10avg":
                        zapisz_przedzialy_10_srednia = args[++i];
                        break;
                    case "-code":
                        zapisz_kod_do_pliku = true;
                        break;
                    default:
                        pdf = args[i];
                        break;
                }
            }
            return pdf;
        }

        /// <summary>
        /// Each document gets a new PDFConvertor, because its statistics add up across calls.
        /// ConvertPdf runs on a worker thread, which Program.Main lets update the controls.
        /// </summary>
        public Thread startMeasurement(string path)
        {
            cancelProcess = false;
            textBoxCode.Text = "";
            labelMessage.Text = "";
            progressBar1.Value = 0;
            buttonOpen.Enabled = false;
            buttonCancel.Enabled = true;

            PDFConvertor convertor = new PDFConvertor(this, version);
            Thread watek = new Thread(() => convertor.ConvertPdf(path, ImageFormat.Tiff));
            watek.IsBackground = true;
            watek.Start();
            return watek;
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                startMeasurement(openFileDialog1.FileName);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            cancelProcess = true;
        }

        public void exportCodeResult(string kod)
        {
            textBoxCode.Text = kod;
        }

        public void exportErrorResult(string tekst)
        {
            labelMessage.ForeColor = Color.Red;
            labelMessage.Text = tekst;
        }

        public void exportInfoResult(string tekst)
        {
            labelMessage.ForeColor = SystemColors.ControlText;
            labelMessage.Text = tekst;
        }

        public void setMaximumProgresBar(int maksimum)
        {
            progressBar1.Maximum = maksimum;
        }

        public void progressChanging(int strona)
        {
            progressBar1.Value = strona;
        }

        /// <summary>
        /// The bar keeps the last page reached, so a cancelled run shows where it stopped.
        /// </summary>
        public void progressEnd()
        {
            buttonOpen.Enabled = true;
            buttonCancel.Enabled = false;
        }
    }
}

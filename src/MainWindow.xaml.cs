/*
 * Compares IP addresses supplied by the user against VPN provider IP lists loaded at startup,
 * shows the matches in a three-column result grid, and can export that grid to CSV. The
 * constructor reads every file under Assets/VPN_Providers/ once. Uploading only records file
 * paths; RunBtn_Click then reads those files and the pasted text into a fresh list, and
 * FilterResults compares every predefined entry with every uploaded one. The match rule comes from
 * three checkboxes read in IsIPMatch, and each checkbox click clears the grid and refills it from
 * the list built by the last run. The three result columns are filled in step, so the same child
 * index in each column forms one row, and export depends on this.
 */
using FreeVPNIndicator.Models;
using FreeVPNIndicator.Views;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace FreeVPNIndicator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Filled once in the constructor. Each entry carries its provider file's first line as
        /// Provider.
        /// </summary>
        private List<IPModel>? _predefinedIPLists;
        private List<IPModel>? _uploadedIPLists;
        /// <summary>
        /// Selected paths in upload order. _uploadedFileNamesHashset holds the same paths, so a
        /// path picked again is skipped.
        /// </summary>
        private List<string>? _uploadedFiles;
        private HashSet<string>? _uploadedFileNamesHashset;
        /// <summary>
        /// Starting folder of the export dialog, replaced by the folder of each successful export.
        /// </summary>
        private string _lastSaveDir = "./";

        public MainWindow()
        {
            InitializeComponent();

            _predefinedIPLists = new List<IPModel>();

            // The path is relative, so it resolves against the process working directory.
            foreach (string fileName in Directory.EnumerateFiles("Assets/VPN_Providers/"))
            {
                // The first line serves as the provider name for every valid address in the file.
                // An empty file yields no lines, so the inner loop never runs and lines[0] is
                // never read.
                List<string> lines = new List<string>(File.ReadLines(fileName));

                foreach (string line in lines)
                {
                    if (IPModel.IsValidIP(line))
                    {
                        _predefinedIPLists.Add(new IPModel(line, lines[0]));
                    }
                }
            }

            _uploadedIPLists = new List<IPModel>();
            _uploadedFiles = new List<string>();
            _uploadedFileNamesHashset = new HashSet<string>();
            
        }

        private void AboutBtn_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow() { Owner = this };
            aboutWindow.ShowDialog();
        }

        private void UploadBtn_Click(object sender, RoutedEventArgs e)
        {
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                Multiselect = true,
                Title = "Select files to upload",
                Filter = "Text files(*.txt)|*.txt"
            })
            {
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (string filePath in openFileDialog.FileNames)
                    {
                        // Duplicates are found by the full path string, compared exactly as given,
                        // so the same file name in two folders is kept twice.
                        if (!_uploadedFileNamesHashset!.Contains(filePath))
                        {
                            _uploadedFileNamesHashset.Add(filePath);
                            _uploadedFiles!.Add(filePath);

                            string[] pathPieces = filePath.Split('\\');
                            string filename = pathPieces[pathPieces.Length - 1];
                            FileNamesBlock.Text += filename + "\n";
                        }
                    }
                }
            }
        }

        private void RunBtn_Click(object sender, RoutedEventArgs e)
        {
            ReInitResultGrid();
            // The list is rebuilt on every run, so the files are read again here and any changes
            // made since upload are picked up.
            _uploadedIPLists!.Clear();

            foreach (string fileName in _uploadedFiles!)
            {
                List<string> lines = new List<string>(File.ReadLines(fileName));

                string[] pathPieces = fileName.Split('\\');
                string trimmedFilename = pathPieces[pathPieces.Length - 1];
                foreach (string line in lines)
                {
                    if (IPModel.IsValidIP(line))
                    {
                        // Uploaded entries reuse Provider to hold the source file name, which
                        // becomes the third result column.
                        _uploadedIPLists.Add(new IPModel(line, trimmedFilename));
                    }
                }
            }

            // Pasted text is split on '\n' only. Each piece goes to IsValidIP unchanged, and the
            // valid ones are tagged "Input".
            List<string> pastedInputIPs = new List<string>(PastedTextBox.Text.Split('\n'));
            foreach(string ip in pastedInputIPs)
            {
                if (IPModel.IsValidIP(ip))
                {
                    _uploadedIPLists.Add(new IPModel(ip, "Input"));
                }
            }

            FilterResults();
        }

        private void FilterResults()
        {
            foreach (IPModel predefinedIP in _predefinedIPLists!)
            {
                foreach (IPModel uploadedIP in _uploadedIPLists!)
                {
                    bool isMatch = IsIPMatch(predefinedIP, uploadedIP);
                    if (isMatch)
                    {
                        TextBlock services = new TextBlock() { Text = predefinedIP.Provider };
                        ResultColumn1.Children.Add(services);

                        TextBlock ipAddress = new TextBlock() { Text = uploadedIP.IP };
                        ResultColumn2.Children.Add(ipAddress);

                        TextBlock filename = new TextBlock() { Text = uploadedIP.Provider };
                        ResultColumn3.Children.Add(filename);
                    }
                }
            }
        }

        private void ReInitResultGrid()
        {
            ResultColumn1.Children.Clear();
            ResultColumn2.Children.Clear();
            ResultColumn3.Children.Clear();
        }

        private bool IsIPMatch(IPModel predefinedIP, IPModel uploadedIP)
        {
            bool exactMatch = predefinedIP.IP == uploadedIP.IP;
            bool classCIPMatch = predefinedIP.FirstOctet == uploadedIP.FirstOctet && predefinedIP.SecondOctet == uploadedIP.SecondOctet && predefinedIP.ThirdOctet == uploadedIP.ThirdOctet;
            bool classBIPMatch = predefinedIP.FirstOctet == uploadedIP.FirstOctet && predefinedIP.SecondOctet == uploadedIP.SecondOctet;

            if (ExactCheck.IsChecked is not null && ExactCheck.IsChecked == true) { return exactMatch; }
            else
            {
                if (ClassCCheck.IsChecked is not null && ClassCCheck.IsChecked == true) { return classCIPMatch; }
                else
                {
                    if (ClassBCheck.IsChecked is not null && ClassBCheck.IsChecked == true) { return classBIPMatch; }
                }
            }

            return exactMatch;
        }

        /// <summary>
        /// Clears the pending uploads and the pasted text. The result grid and the list built by
        /// the last run stay as they are until the next run.
        /// </summary>
        private void ResetBtn_Click(object sender, RoutedEventArgs e)
        {
            _uploadedFileNamesHashset!.Clear();
            _uploadedFiles!.Clear();

            FileNamesBlock.Text = "";
            PastedTextBox.Text = "";
        }

        /// <summary>
        /// Re-filters the list from the last run without reading the files again, so the grid
        /// reflects the new checkbox state immediately.
        /// </summary>
        private void ClassBCheck_Click(object sender, RoutedEventArgs e)
        {
            ReInitResultGrid();
            FilterResults();
        }

        private void ClassCCheck_Click(object sender, RoutedEventArgs e)
        {
            ReInitResultGrid();
            FilterResults();
        }

        private void ExactCheck_Click(object sender, RoutedEventArgs e)
        {
            ReInitResultGrid();
            FilterResults();
        }

        private void ExportBtn_Click(object sender, RoutedEventArgs e)
        {
            string exportFileText = "VPN Service, IP Address, Filename";

            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                Title = "Export Results",
                InitialDirectory = _lastSaveDir,
                FileName = $"FreeVPNIndicator_Export-{DateTime.Now.ToString("ddMMyyyy-hhmmss")}.csv",
                CheckPathExists = true,
                Filter = "CSV Files(*.csv)|*.csv"
            })
            {
                // Nothing is written if the dialog is cancelled.
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK){ return; }
                {
                    // Row i is read from the same index in all three columns, which FilterResults
                    // keeps aligned. Fields are joined with ", " and no quoting.
                    int cnt = ResultColumn1.Children.Count;
                    for(int i =0; i < cnt; i++)
                    {
                        TextBlock service = (TextBlock)ResultColumn1.Children[i];
                        TextBlock ipAddress = (TextBlock)ResultColumn2.Children[i];
                        TextBlock filename = (TextBlock)ResultColumn3.Children[i];

                        exportFileText += $"\n{service.Text}, {ipAddress.Text}, {filename.Text}";
                    }
                }
                File.WriteAllText(saveFileDialog.FileName, exportFileText);

                // GetDirectoryName can return null, and in that case the previous folder is kept.
                string? trimmedSaveDir = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
                _lastSaveDir = trimmedSaveDir ?? _lastSaveDir;
            }
        }


    }
}

using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;


namespace MemorySizeCounter
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Title = "MemorySizeCounter";
        }

        private void miClose_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void txtNameOfProcess_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Removes ".exe" anywhere in the typed name, because counter instance names and
                // GetProcessesByName take the name without the extension.
                AddProcessOfName(txtNameOfProcess.Text.Trim().Replace(".exe", ""));

                txtNameOfProcess.Text = "";
            }
        }

        /// <summary>
        /// Lists each running copy of the named program under the "Process" counter category, then
        /// appends the sizes, the total and, for more than one copy, the largest, smallest and
        /// average. When no copy is running, nothing is appended.
        /// </summary>
        private void AddProcessOfName(string processName)
        {
            StringBuilder sb = new StringBuilder();

            int length = Process.GetProcessesByName(processName).Length;
            if (length != 0)
            {
                sb.AppendLine(processName + ".exe");

                float total = 0;
                float max;
                float min;

                float sizeInMB;
                // A copy that exits after the count takes its counter instance with it; when none
                // is left, nothing is appended.
                try { sizeInMB = GetProcessSizeInMB(processName); }
                catch (InvalidOperationException) { return; }
                total += sizeInMB;
                sb.AppendLine(sizeInMB + "MB");

                max = sizeInMB;
                min = sizeInMB;

                for (int i = 1; i < length; i++)
                {
                    // Copies after the first are addressed by counter instance names "name#1",
                    // "name#2" and so on, so the loop starts at 1; the first copy uses the bare
                    // name.
                    // When a copy has exited since the count, the instances are renumbered and the
                    // last one is gone, so only the copies read so far are counted.
                    try { sizeInMB = GetProcessSizeInMB(processName + "#" + i.ToString()); }
                    catch (InvalidOperationException) { length = i; break; }
                    total += sizeInMB;

                    // The else branch only updates the minimum when the value is not a new
                    // maximum. Both start from the first copy, so a value cannot be both.
                    if (sizeInMB > max)
                    {
                        max = sizeInMB;
                    }
                    else
                    {
                        if (sizeInMB < min)
                            min = sizeInMB;
                    }
                    sb.AppendLine(sizeInMB + "MB");
                }

                sb.AppendLine("Total memory occupied by the process " + processName + ".exe: " + total.ToString() + "MB");

                if (length != 1)
                {
                    sb.AppendLine("The process has " + length + " instances");
                    

                    sb.AppendLine("The largest process " + processName + ".exe has: " + max.ToString() + "MB");
                    sb.AppendLine("One process " + processName + ".exe has an average of: " + (total / length).ToString() + "MB");
                    sb.AppendLine("The smallest process " + processName + ".exe has: " + min.ToString() + "MB");
                }
                else
                {
                    sb.AppendLine("Process " + processName + ".exe has only one process can not be calculated largest, smallest and average size");
                }

                sb.AppendLine();
                sb.AppendLine();

                txtOutput.Text += sb.ToString();
            }
        }

        private void btnSetOutputToClipboard_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(txtOutput.Text.Trim());
        }

        private float GetProcessSizeInMB(string instanceName)
        {
            string privateMB;
            using (PerformanceCounter pc = new PerformanceCounter("Process", "Working Set - Private", instanceName))
            {
                // NextValue reads bytes; dividing twice by 1024 gives megabytes, e.g.
                // 52428800 / 1024 / 1024 = 50.
                privateMB = (pc.NextValue() / 1024 / 1024).ToString();
            }

            // Cuts everything from the first comma on, so under a culture that uses a comma as the
            // decimal separator "50,75" becomes "50". A point separator is left in place.
            int commaIndex = privateMB.IndexOf(",");
            if (commaIndex != -1) privateMB = privateMB.Substring(0, commaIndex);

            return float.Parse(privateMB);
        }

        private void btnAddMajorBrowsers_Click(object sender, RoutedEventArgs e)
        {
            AddProcessOfName("iexplore");
            AddProcessOfName("opera");
            AddProcessOfName("chrome");
            AddProcessOfName("firefox");
        }
    }
}

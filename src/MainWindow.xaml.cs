/*
 * Lists machine-usage problems, lets the user add a generated one, and solves the selected one.
 * Solving first shrinks the problem with Reduce, then compares a greedy plan with a water wave
 * optimization run on the reduced problem, and writes both results into the output box.
 */
using System.Linq;
using System.Windows;
using EvoBoat.EvoAlg;

namespace MachUtilPlanner
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            foreach (MachUtilProblem P in TestProblems.Problems)
                problemList.Items.Add(P);
            // Selecting the first entry gives Solve_Click a problem to read from SelectedItem.
            problemList.SelectedIndex = 0;
        }

        private void Generate_Click(object sender, RoutedEventArgs e)
        {
            int W, n, mt;
            double wt;
            if (!int.TryParse(wBox.Text, out W) || !int.TryParse(nBox.Text, out n)
                || !int.TryParse(mtBox.Text, out mt) || !double.TryParse(wtBox.Text, out wt))
            {
                MessageBox.Show("W, n and the maintenance time must be whole numbers, and the weight a number.");
                return;
            }
            MachUtilProblem P = MachUtilProblem.TestProblem(ThreePhaseFailureRate.EnginFailureRate1, W, n, mt, wt);
            // Items.Add returns the new entry's index, so the generated problem becomes the
            // selected one that Solve works on.
            problemList.SelectedIndex = problemList.Items.Add(P);
            output.Text = string.Format("UseTime: {0}\nT0: {1}", string.Join(",", P.UseTime), string.Join(",", P.T0));
        }

        private void Solve_Click(object sender, RoutedEventArgs e)
        {
            int T, K;
            MachUtilProblem P1 = MUPExtension.Reduce((MachUtilProblem)problemList.SelectedItem, out T);
            int[] x = MUPExtension.MinNom(P1, out K);
            // Evaluate overwrites the stop count K that MinNom set.
            double cost = P1.Evaluate(new IntVector(x), out K);
            string text = string.Format("T={0}, leftover W={1}\ngreedy: {2}\ncost {3}, stops {4}\n",
                T, P1.Total, string.Join(",", x), cost, K);
            MUP_WWOAlg alg = new MUP_WWOAlg(P1);
            var best = alg.Run(20000);
            cost = P1.Evaluate(best.Content, out K);
            // The best content is an IntVector, so it is read by index over Dimension to print it.
            output.Text = text + string.Format("{0}: {1}\ncost {2}, stops {3}", alg.Name,
                string.Join(",", Enumerable.Range(0, P1.Dimension).Select(i => best.Content[i])), cost, K);
        }
    }
}

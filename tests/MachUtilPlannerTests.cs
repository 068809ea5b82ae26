/*
 * xUnit tests for the engine's three-phase failure rate, the random test problems, the cost of a
 * split, Reduce, the greedy MinNom plan and the water wave search. Most cases use a small
 * two-machine problem whose mean intervals of 5 and 2 let the expected numbers be traced by hand.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvoBoat.EvoAlg;
using Xunit;

namespace MachUtilPlanner.Tests
{
    public class MachUtilPlannerTests
    {
        // Mean interval 5 below age 10, 2 from age 10 on.
        private static double Rate(double t) => t < 10 ? 0.2 : 0.5;

        /// <summary>
        /// Two machines with maintenance time 3 and stop weight 0.5: machine 0, at age 0 with 1
        /// already used, has an interval of 5; machine 1, at age 20, has an interval of 2.
        /// </summary>
        private static MachUtilProblem Small(int W) =>
            new MachUtilProblem(Rate, W, 2, 3, 0.5, new[] { 0, 20 }, new[] { 1, 0 });

        [Theory]
        [InlineData(100, 0.55, 23.8, -1.0)]
        [InlineData(430, 1.93, 301, 138)]
        [InlineData(785, 1.93, 301, 138)]
        [InlineData(786, 3.06, 387, 289)]
        public void EngineRateFollowsEachPhasesWeibullHazard(double t, double m, double eta, double gamma)
        {
            // Each phase is a Weibull hazard; 785 and 786 sit on either side of the switch from
            // the second to the third phase's parameters, compared to 12 decimal places.
            Assert.Equal(m / eta * Math.Pow((t - gamma) / eta, m - 1),
                ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc(t), 12);
        }

        [Fact]
        public void TestProblemDrawsAgesInThePhasesAndT0BelowTheMeanInterval()
        {
            var tpfr = ThreePhaseFailureRate.EnginFailureRate1;
            MachUtilProblem P = MachUtilProblem.TestProblem(tpfr, 500, 200, 8, 1.0);
            Assert.Equal(500, P.Total);
            Assert.Equal(200, P.UseTime.Length);
            Assert.Equal(200, P.T0.Length);
            for (int i = 0; i < 200; i++)
            {
                Assert.InRange(P.UseTime[i], 0, tpfr.T3 - 1);
                Assert.InRange(P.T0[i], 0, 1 / P.FailureRateFunction(P.UseTime[i]));
            }
        }

        [Fact]
        public void EvaluateGivesLatestFinishPlusWeightPerStop()
        {
            // Machine 0 runs 4 left in its interval, 5, a stop of 3, then 1: 13. Machine 1 runs 3.
            int K;
            // The later finish, 13, plus 0.5 for the single stop gives 13.5.
            Assert.Equal(13.5, Small(13).Evaluate(new IntVector(new[] { 10, 3 }), out K));
            Assert.Equal(1, K);
        }

        [Fact]
        public void CollapsedIntervalCountsEachStopsMaintenanceOnce()
        {
            // Interval 1: five units with four stops of 2 each finish at 13.
            var P = new MachUtilProblem(t => 1.0, 5, 1, 2, 0, new[] { 0 }, new[] { 0 });
            int K;
            Assert.Equal(13, P.Evaluate(new IntVector(new[] { 5 }), out K));
            Assert.Equal(4, K);
            // The algorithm's own Evaluate must give the same cost for the same vector.
            Assert.Equal(13, new MUP_WWOAlg(P).Evaluate(new VecSolution<IntVector, int>(new IntVector(new[] { 5 }))));
        }

        [Fact]
        public void ReduceRunsInLockstepUntilTheFirstStopOrTheWorkRunsOut()
        {
            int T;
            MachUtilProblem P1 = MUPExtension.Reduce(Small(20), out T);
            // Machine 1 has 2 left in its interval, so both machines run 2 units: W drops by 4,
            // and every age and T0 rises by 2.
            Assert.Equal(2, T);
            Assert.Equal(16, P1.Total);
            Assert.Equal(new[] { 2, 22 }, P1.UseTime);
            Assert.Equal(new[] { 3, 2 }, P1.T0);

            // With one unit, the work runs out after one step, before any interval ends.
            P1 = MUPExtension.Reduce(Small(1), out T);
            Assert.Equal(1, T);
            Assert.Equal(0, P1.Total);
            Assert.Equal(new[] { 1, 21 }, P1.UseTime);
        }

        [Fact(Timeout = 10000)]
        public async Task MinNomFillsRemainingIntervalsThenTheLongest()
        {
            int K;
            Assert.Equal(new[] { 18, 2 }, MUPExtension.MinNom(Small(20), out K));
            Assert.Equal(3, K);

            // Past an age of about 6000 the engine's mean interval rounds to 0.
            var P = new MachUtilProblem(ThreePhaseFailureRate.EnginFailureRate1.FailureRateFunc, 8000, 1, 8, 1.0, new[] { 0 }, new[] { 0 });
            // Task.Run with the timeout turns an endless loop into a failure; the whole total
            // still goes to the one machine.
            Assert.Equal(new[] { 8000 }, await Task.Run(() => MUPExtension.MinNom(P, out K)));
        }

        [Fact]
        public void WWOESearchSplitsWNoWorseThanTheGreedyPlan()
        {
            MachUtilProblem P = TestProblems.Problems[0];
            int K;
            // The greedy plan's cost is the bar that the seeded 3000-evaluation search must meet.
            double greedy = P.Evaluate(new IntVector(MUPExtension.MinNom(P, out K)), out K);
            var best = new MUP_WWOAlg(P, 1).Run(3000);
            int[] x = Enumerable.Range(0, P.Dimension).Select(i => best.Content[i]).ToArray();
            // The result must still be a valid split of W.
            Assert.Equal(P.Total, x.Sum());
            Assert.All(x, xi => Assert.True(xi >= 0));
            Assert.True(P.Evaluate(best.Content, out K) <= greedy);
        }
    }
}

/*
 * Specializes the library's integer-division optimizer for machine utilization. The initial
 * population gets one greedy MinNom solution. Every evaluation splits each machine's workload into
 * maintenance intervals, then shifts single units from the busiest machine to machines with spare
 * room before scoring. The interval cache cT on the problem is filled here if still null and is
 * shared with MachUtilProblem.
 */
using System;
using System.Linq;
using EvoBoat.EvoAlg;
using EvoBoat.EvoAlg.IntDivision;

namespace MachUtilPlanner
{
    public class MUP_WWOAlg : IntDiv_WWOAlg<MachUtilProblem, VecSolution<IntVector,int>>
    {
        /// <summary>
        /// Receives the extra-interval count from MinNom in InitPop.
        /// </summary>
        private int nom;

        public MUP_WWOAlg()
        {
            this.Name = "WWO-E";
        }

        public MUP_WWOAlg(MachUtilProblem problem, int seed = 0) : base(problem, seed)
        {
            this.Name = "WWO-E";
        }

        /// <summary>
        /// Overwrites the worst random individual with the greedy MinNom allocation, so evaluation
        /// and best/worst tracking must run again afterward.
        /// </summary>
        public override void InitPop()
        {
            base.InitPop();
            pop[iWorst] = new VecSolution<IntVector,int>(new IntVector(MUPExtension.MinNom(this.Problem, out nom)));
            Evaluate(pop[iWorst]);
            UpdateBestWorst();
        }

        /// <summary>
        /// The returned time always equals x_i, because the loop only splits the work. nom counts
        /// stops, exceedTime is the work done in the final interval and avaTime is that interval's
        /// slack. Example: cT[i]=5, x_i=3 returns 3 with exceedTime 3 and avaTime 2.
        /// </summary>
        public int Calculate(int i, int x_i, out int nom, out int exceedTime, out int avaTime)
        {
            int t = this.Problem.cT[i], nt;
            avaTime = exceedTime = nom =0;
            if(x_i<=t)
            {
                exceedTime = x_i;
                avaTime = t - x_i;
                return x_i;
            }
            x_i -= t;
            nt = this.Problem.UseTime[i] + t;
            while (x_i > 0)
            {
                t = (int)Math.Round(1 / this.Problem.FailureRateFunction(nt));
                // Once the interval rounds to 1 or less, each remaining unit costs a stop, whose
                // maintenance time the caller adds.
                if (t <= 1)
                {
                    nom += x_i;
                    nt += x_i;
                    exceedTime = 1;
                    avaTime = 0;
                    break;
                }
                else if (x_i <= t)
                {
                    nt += x_i;
                    exceedTime = x_i;
                    avaTime = t - x_i;
                    break;
                }
                else
                {
                    nt += t;
                    x_i -= t;
                    nom++;
                }
            }
            return nt - this.Problem.UseTime[i];
        }

        public override double Evaluate(VecSolution<IntVector,int> sol)
        {
            int i;
            if(this.Problem.cT==null)
            {
                this.Problem.cT = new int[this.Problem.Dimension];
                for (i = 0; i < this.Problem.Dimension; i++)
                {
                    this.Problem.cT[i] = (int)Math.Round(1 / this.Problem.FailureRateFunction(this.Problem.UseTime[i])) - this.Problem.T0[i];
                    if (this.Problem.cT[i] < 0) this.Problem.cT[i] = 0;
                }
            }
            int J, j, n = 0;
            int[] time = new int[this.Problem.Dimension];
            int[] exceedTime = new int[this.Problem.Dimension];
            int[] avaTime = new int[this.Problem.Dimension];
            int[] nom = new int[this.Problem.Dimension];

            for (i = 0; i < this.Problem.Dimension; i++)
            {
                time[i] = Calculate(i, sol.Content[i], out nom[i], out exceedTime[i], out avaTime[i]);
                time[i] +=nom[i] * this.Problem.MaintenanceTime;
                n += nom[i];
            }
            while(true)
            {
                J = 0;
                for (i = 0; i < this.Problem.Dimension; i++)
                    if (time[i] > time[J]) J = i;
                // Stop when the slowest machine has no unit in its last interval to give away.
                if (exceedTime[J] <= 0) break;
                j = -1;
                for (i = 0; i < this.Problem.Dimension; i++)
                    if (i != J && avaTime[i] >= 1 && (j < 0 || time[i] < time[j]) && time[i] + 1 <= time[J] - 1) j = i;
                if (j >= 0 && avaTime[j] >= 1 && time[j] + 1 <= time[J] - 1)
                {
                    // Changes the solution in place, so the stored vector matches the reported
                    // fitness; n is not recomputed, as units go only into existing slack.
                    sol.Content[j]++;
                    exceedTime[j]++;
                    avaTime[j]--;
                    time[j]++;
                    sol.Content[J]--;
                    exceedTime[J]--;
                    avaTime[J]++;
                    time[J]--;
                }
                else break;
            }
            nfe += 1;
            sol.Fit = time.Max() + this.Problem.Weight * n;
            return sol.Fit;
        }
    }
}

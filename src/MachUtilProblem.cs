/*
 * Holds one machine-utilization instance and scores workload vectors against it. Each machine i
 * has a use time ut[i] and an offset t0[i] subtracted from its first interval. The remaining first
 * interval is cached in cT, which is filled on first evaluation or supplied by
 * MUPExtension.Reduce. A score is the longest machine time, including MaintenanceTime per stop,
 * plus Weight times the total number of stops. TestProblem builds random instances from a
 * three-phase failure model.
 */
using System;
using EvoBoat.EvoAlg;
using EvoBoat.EvoAlg.IntDivision;

namespace MachUtilPlanner
{
    public class MachUtilProblem : IntDivisionProblem<VecSolution<IntVector, int>>
    {
        private int[] ut;
        private int[] t0;
        /// <summary>
        /// Remaining run length per machine before its first stop, never negative. Once set it is
        /// reused, so later changes to ut or t0 are not reflected.
        /// </summary>
        internal int[] cT;
        private int mt;
        private double wt;

        public int[] UseTime { get => ut; }
        public int[] T0 { get => t0; }
        public int MaintenanceTime { get => mt; }
        public double Weight { get => wt; }
        public FailureRateFunc FailureRateFunction { get; set; }

        /// <summary>
        /// Keeps the given ut and t0 arrays by reference and leaves cT null.
        /// </summary>
        public MachUtilProblem(FailureRateFunc fr_func, int W, int n, int mt, double wt, int[] ut, int[] t0) : base(W, n)
        {
            this.FailureRateFunction = fr_func;
            this.ut = ut;
            this.t0 = t0;
            this.mt = mt;
            this.wt = wt;
        }

        public override string ToString()
        {
            return string.Format("W={0},n={1}", this.Total, this.Dimension);
        }

        /// <summary>
        /// Same time model as MUP_WWOAlg.Calculate without the slack outputs; callers add nom·mt
        /// themselves.
        /// </summary>
        public int Calculate(int i, int x_i, out int nom)
        {
            nom = 0;
            // Work that fits in the current interval needs no stop.
            if (x_i <= cT[i])
                return x_i;
            x_i -= cT[i];
            int ti = ut[i] + cT[i];
            while (x_i > 0)
            {
                int t = (int)Math.Round(1 / FailureRateFunction(ti));
                if (t <= 1)
                {
                    nom += x_i;
                    ti += x_i;
                    break;
                }
                else if (x_i <= t)
                {
                    ti += x_i;
                    break;
                }
                else
                {
                    ti += t;
                    x_i -= t;
                    nom++;
                }
            }
            return ti-ut[i];
        }


        /// <summary>
        /// Example: with mt=8 and wt=5.0, machines taking 20 with 1 stop and 25 with 0 stops give
        /// Tmax=28 and K=1, so the score is 33.
        /// </summary>
        public override double Evaluate(IntVector x)
        {
            int K, Tmax, ti;
            if(cT==null)
            {
                cT = new int[dimension];
                for (int i = 0; i < dimension; i++)
                {
                    cT[i] = (int)Math.Round(1 / FailureRateFunction(ut[i])) - t0[i];
                    if (cT[i] < 0) cT[i] = 0;
                }
            }
            Tmax = 0;
            K = 0;
            for (int i = 0; i < dimension; i++)
            {
                int K_i;
                ti = Calculate(i, x[i], out K_i);
                ti += K_i * mt;
                Tmax = Math.Max(Tmax, ti);
                K += K_i;
            }
            return Tmax + wt * K;
        }

        /// <summary>
        /// Same score as the override, also returning the total stop count K.
        /// </summary>
        public double Evaluate(IntVector x, out int K)
        {
            int Tmax, ti;
            if (cT == null)
            {
                cT = new int[dimension];
                for (int i = 0; i < dimension; i++)
                {
                    cT[i] = (int)Math.Round(1 / FailureRateFunction(ut[i])) - t0[i];
                    if (cT[i] < 0) cT[i] = 0;
                }
            }
            Tmax = 0;
            K = 0;
            for (int i = 0; i < dimension; i++)
            {
                int K_i;
                ti = Calculate(i, x[i], out K_i);
                ti += K_i * mt;
                Tmax = Math.Max(Tmax, ti);
                K += K_i;
            }
            return Tmax + wt * K;
        }

        /// <summary>
        /// Seeded from the clock and shared by every TestProblem call, so generated instances
        /// differ between runs.
        /// </summary>
        private static Random Rand = new Random((int)DateTime.Now.Ticks);

        /// <summary>
        /// Assigns each machine to phase 1, 2 or 3 with probabilities percent1, percent2 and the
        /// remainder. It draws the machine's age uniformly within that phase's range and computes
        /// the rate from that phase's Weibull parameters.
        /// </summary>
        public static MachUtilProblem TestProblem(ThreePhaseFailureRate tpfr, int workload, int n, int mt, double wt,
            double percent1 = 0.5, double percent2 = 0.4, double percent3 = 0.1)
        {
            int[] ut = new int[n];
            int[] t0 = new int[n];
            for (int i = 0; i < n; i++)
            {
                double t = Rand.NextDouble();
                double failureRate;
                if (t < percent1) //第一阶段
                {
                    ut[i] = (int)(Rand.NextDouble() * tpfr.T1);
                    failureRate = FailureRate.Weibull(ut[i], tpfr.m1, tpfr.eta1, tpfr.gamma1);
                }
                else if (t < percent1 + percent2) //第二阶段
                {
                    ut[i] = (int)(tpfr.T1 + Rand.NextDouble() * (tpfr.T2 - tpfr.T1));
                    failureRate = FailureRate.Weibull(ut[i], tpfr.m2, tpfr.eta2, tpfr.gamma2);
                }
                else  //第三阶段
                {
                    ut[i] = (int)(tpfr.T2 + Rand.NextDouble() * (tpfr.T3 - tpfr.T2));
                    failureRate = FailureRate.Weibull(ut[i], tpfr.m3, tpfr.eta3, tpfr.gamma3);
                }
                // The offset is drawn uniformly in [0, 1/rate) and truncated toward zero.
                t0[i] = (int)(Rand.NextDouble() * (1 / failureRate));
            }
            return new MachUtilProblem(tpfr.FailureRateFunc, workload, n, mt, wt, ut, t0);
        }
    }
}

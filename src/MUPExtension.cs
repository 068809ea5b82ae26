/*
 * Helper routines that turn a machine-utilization problem into a smaller one or into a starting
 * allocation. Both derive each machine's next run length as round(1/failure rate at its current
 * age), so a higher rate means a shorter interval before a maintenance stop. Reduce advances all
 * machines together until the first one must stop. MinNom hands out the workload interval by
 * interval, preferring machines with the longest next interval.
 */
using System;
using EvoBoat.EvoAlg.IntDivision;

namespace MachUtilPlanner
{
    public class MUPExtension
    {
        /// <summary>
        /// Returns the first index holding the largest value, so ties keep the lowest index; an
        /// empty array gives 0.
        /// </summary>
        public static int MaxInd(int[] array)
        {
            int maxInd = 0;
            for (int i = 1; i < array.Length; i++)
                if (array[i] > array[maxInd])
                    maxInd = i;
            return maxInd;
        }

        /// <summary>
        /// Example: n=3, W=10, intervals {3,5,4}. Three lockstep rounds leave W=1, intervals
        /// {0,2,1} and T=3, and the new problem carries these intervals as cT.
        /// </summary>
        public static MachUtilProblem Reduce(MachUtilProblem P, out int T)
        {
            int W = P.Total;
            int i, j = 0, n = P.Dimension;

            int[] ut = new int[n];
            int[] t0 = new int[n];
            int[] cT = new int[n];
            P.UseTime.CopyTo(ut, 0);
            P.T0.CopyTo(t0, 0);
            for (i = 0; i < n; i++)
            {
                cT[i] = (int)Math.Round(1 / P.FailureRateFunction(P.UseTime[i])) - P.T0[i];
                if (cT[i] < 1) cT[i] = 1;
                if (cT[i] < cT[j]) j = i;
            }

            i = 0;
            T = cT[j];
            // Each round gives one unit to every machine, so W drops by n and each age grows by
            // one.
            while (cT[j] > 0 && W > 0)
            {
                W -= n;
                for (i = 0; i < n; i++)
                {
                    cT[i]--;
                    ut[i]++;
                    t0[i]++;
                }
            }
            T -= cT[j];
            MachUtilProblem P1 = new MachUtilProblem(P.FailureRateFunction, (W > 0 ? W : 0), n, P.MaintenanceTime, P.Weight, ut, t0);
            P1.cT = cT;
            return P1;
        }

        /// <summary>
        /// x[i] is the workload given to machine i. The first pass fills each machine's current
        /// interval in index order. K counts only the full extra intervals granted in the second
        /// phase, not those from the first pass.
        /// </summary>
        public static int[] MinNom(MachUtilProblem P, out int K)
        {
            int W = P.Total, i, j;
            int n = P.Dimension;

            int[] x = new int[n];
            int[] ut = new int[n];
            int[] cT = new int[n];

            P.UseTime.CopyTo(ut, 0);
            if (P.cT == null)
            {
                for (i = 0; i < n; i++)
                {
                    cT[i] = (int)Math.Round(1 / P.FailureRateFunction(ut[i])) - P.T0[i];
                    if (cT[i] < 0) cT[i] = 0;
                }
            }
            else
                P.cT.CopyTo(cT, 0);
            for (i = 0; i < n; i++)
            {
                if (W > cT[i])
                {
                    x[i] += cT[i];
                    W -= cT[i];
                }
                else
                {
                    x[i] += W;
                    W = 0;
                    break;
                }
                ut[i] += cT[i];
                cT[i] = (int)Math.Round(1 / P.FailureRateFunction(ut[i]));
                if (cT[i] < 1) cT[i] = 1;
            }
            K = 0;
            while (W > 0)
            {
                j = MaxInd(cT);
                if (W > cT[j])
                {
                    x[j] += cT[j];
                    W -= cT[j];
                }
                else
                {
                    x[j] += W;
                    W = 0;
                    break;
                }
                ut[j] += cT[j];
                cT[j] = (int)Math.Round(1 / P.FailureRateFunction(ut[j]));
                if (cT[j] < 1) cT[j] = 1;
                K++;
            }
            return x;
        }
    }
}

/*
 * Defines a rate-at-age delegate and the Weibull hazard m/eta·((t−gamma)/eta)^(m−1) with shape m,
 * scale eta and shift gamma.
 */
using System;

namespace MachUtilPlanner
{
    /// <summary>
    /// Failure rate at age t.
    /// </summary>
    public delegate double FailureRateFunc(double t);

    public class FailureRate
    {
        public static double Weibull(double t, double m = 1.0,
            double eta = 1.0, double gamma = 0.0)
        {
            return m / eta * Math.Pow((t-gamma)/eta, m-1);
        }
    }
}

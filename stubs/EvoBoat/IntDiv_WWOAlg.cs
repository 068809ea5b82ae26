// Stands in for the EvoBoat.EvoAlg library, which no package registry serves.
using System;

namespace EvoBoat.EvoAlg.IntDivision
{
    /// <summary>
    /// Water wave optimization over splits of Problem.Total into Problem.Dimension parts. Every
    /// move shifts units from one part to another, so parts stay at least 0 and keep their sum;
    /// lower fitness is better.
    /// </summary>
    public class IntDiv_WWOAlg<P, S> where P : IntDivisionProblem<S> where S : VecSolution<IntVector, int>
    {
        private const int PopSize = 10, HMax = 12;
        private const double Alpha = 1.0026, BetaMax = 0.25, BetaMin = 0.001, Eps = 1e-30;

        public string Name { get; set; }
        public P Problem { get; set; }

        protected S[] pop;
        protected int iBest, iWorst;
        protected int nfe;
        /// <summary>The best solution found so far.</summary>
        protected S best;

        private double[] lambda;
        private int[] height;
        private int maxNfe;
        private Random rand;

        public IntDiv_WWOAlg() : this(null) { }

        public IntDiv_WWOAlg(P problem, int seed = 0)
        {
            this.Name = "WWO";
            this.Problem = problem;
            this.rand = new Random(seed);
        }

        /// <summary>
        /// Runs the search until maxNfe evaluations are spent and returns the best solution.
        /// </summary>
        public S Run(int maxNfe)
        {
            this.maxNfe = maxNfe;
            nfe = 0;
            InitPop();
            while (nfe < maxNfe)
            {
                for (int i = 0; i < PopSize && nfe < maxNfe; i++)
                    Propagate(i);
                UpdateBestWorst();
                double fmin = pop[iBest].Fit, fmax = pop[iWorst].Fit;
                for (int i = 0; i < PopSize; i++)
                    lambda[i] *= Math.Pow(Alpha, -(fmax - pop[i].Fit + Eps) / (fmax - fmin + Eps));
            }
            return best;
        }

        /// <summary>
        /// Builds and scores a population of random splits, each unit given to a random part.
        /// </summary>
        public virtual void InitPop()
        {
            pop = new S[PopSize];
            lambda = new double[PopSize];
            height = new int[PopSize];
            best = null;
            for (int i = 0; i < PopSize; i++)
            {
                int[] v = new int[Problem.Dimension];
                for (int u = 0; u < Problem.Total; u++)
                    v[rand.Next(v.Length)]++;
                pop[i] = NewSolution(v);
                Evaluate(pop[i]);
                lambda[i] = 0.5;
                height[i] = HMax;
            }
            UpdateBestWorst();
        }

        public virtual double Evaluate(S sol)
        {
            nfe++;
            sol.Fit = Problem.Evaluate(sol.Content);
            return sol.Fit;
        }

        /// <summary>
        /// Finds the best and worst waves, and keeps the best one as the best found so far when it
        /// improves on it.
        /// </summary>
        public void UpdateBestWorst()
        {
            iBest = iWorst = 0;
            for (int i = 1; i < pop.Length; i++)
            {
                if (pop[i].Fit < pop[iBest].Fit) iBest = i;
                if (pop[i].Fit > pop[iWorst].Fit) iWorst = i;
            }
            if (best == null || pop[iBest].Fit < best.Fit)
                best = pop[iBest];
        }

        /// <summary>
        /// Moves every part by up to its wavelength; a better wave replaces the old one and, when
        /// it is a new best, breaks; a wave that fails HMax times in a row refracts.
        /// </summary>
        private void Propagate(int i)
        {
            int[] v = (int[])pop[i].Content.values.Clone();
            for (int d = 0; d < v.Length; d++)
                Shift(v, d, rand.NextDouble() * lambda[i] * MeanPart());
            S x = NewSolution(v);
            Evaluate(x);
            if (x.Fit < pop[i].Fit)
            {
                pop[i] = x;
                height[i] = HMax;
                if (x.Fit < best.Fit)
                {
                    best = x;
                    Break(i);
                }
            }
            else if (--height[i] == 0)
                Refract(i);
        }

        /// <summary>
        /// Tries up to min(12, Dimension/2) solitary waves, each moving a part of the best wave by
        /// a normal step of width beta, which shrinks with the spent evaluations.
        /// </summary>
        private void Break(int i)
        {
            double beta = BetaMax - (BetaMax - BetaMin) * nfe / maxNfe;
            int k = rand.Next(1, Math.Max(1, Math.Min(12, Problem.Dimension / 2)) + 1);
            for (int j = 0; j < k && nfe < maxNfe; j++)
            {
                int[] v = (int[])best.Content.values.Clone();
                Shift(v, rand.Next(v.Length), Math.Max(1, Math.Abs(Gaussian()) * beta * MeanPart()));
                S y = NewSolution(v);
                Evaluate(y);
                if (y.Fit < best.Fit)
                    pop[i] = best = y;
            }
        }

        /// <summary>
        /// Redraws each part around the midpoint between the wave and the best, with half their
        /// distance as deviation, then restores the sum; the wavelength scales by the fitness
        /// ratio.
        /// </summary>
        private void Refract(int i)
        {
            int[] v = new int[Problem.Dimension];
            int diff = Problem.Total;
            for (int d = 0; d < v.Length; d++)
            {
                int a = pop[i].Content[d], b = best.Content[d];
                v[d] = Math.Max(0, (int)Math.Round((a + b) / 2.0 + Math.Abs(a - b) / 2.0 * Gaussian()));
                diff -= v[d];
            }
            while (diff != 0)
            {
                int d = rand.Next(v.Length), k = Math.Max(diff, -v[d]);
                v[d] += k;
                diff -= k;
            }
            S y = NewSolution(v);
            Evaluate(y);
            if (pop[i].Fit > 0)
                lambda[i] *= y.Fit / pop[i].Fit;
            pop[i] = y;
            height[i] = HMax;
        }

        /// <summary>Moves round(step) units, or all it has, from a random part into part to.</summary>
        private void Shift(int[] v, int to, double step)
        {
            int from = rand.Next(v.Length);
            int k = Math.Min((int)Math.Round(step), v[from]);
            v[from] -= k;
            v[to] += k;
        }

        private double MeanPart()
        {
            return (double)Problem.Total / Problem.Dimension;
        }

        private double Gaussian()
        {
            return Math.Sqrt(-2 * Math.Log(1 - rand.NextDouble())) * Math.Cos(2 * Math.PI * rand.NextDouble());
        }

        private S NewSolution(int[] v)
        {
            return (S)Activator.CreateInstance(typeof(S), new IntVector(v));
        }
    }
}

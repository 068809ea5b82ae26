// Stands in for the EvoBoat.EvoAlg library, which no package registry serves.
namespace EvoBoat.EvoAlg.IntDivision
{
    /// <summary>
    /// Splitting a total of Total units into Dimension parts, each at least 0; Evaluate gives a
    /// split's cost, lower being better.
    /// </summary>
    public abstract class IntDivisionProblem<S>
    {
        protected int total;
        protected int dimension;

        public int Total { get => total; }
        public int Dimension { get => dimension; }

        protected IntDivisionProblem(int W, int n)
        {
            this.total = W;
            this.dimension = n;
        }

        public abstract double Evaluate(IntVector x);
    }
}

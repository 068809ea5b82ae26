// Stands in for the EvoBoat.EvoAlg library, which no package registry serves.
namespace EvoBoat.EvoAlg
{
    /// <summary>
    /// A candidate solution: a vector V of elements T and its fitness, lower being better.
    /// </summary>
    public class VecSolution<V, T>
    {
        public V Content { get; set; }
        public double Fit { get; set; }

        public VecSolution(V content)
        {
            this.Content = content;
        }
    }
}

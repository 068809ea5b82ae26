// Stands in for the EvoBoat.EvoAlg library, which no package registry serves.
namespace EvoBoat.EvoAlg
{
    /// <summary>
    /// A vector of integers over the given array, which it keeps without copying.
    /// </summary>
    public class IntVector
    {
        internal readonly int[] values;

        public IntVector(int[] values)
        {
            this.values = values;
        }

        public int this[int i]
        {
            get => values[i];
            set => values[i] = value;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Battle.Utility;
using RensaNix.SyreTia.Utility;
using Xunit;

namespace Tests
{
    /// <summary>The run's seeded draws: a board, its events and dice are rebuilt from saved seeds.</summary>
    public class RandomRuleTests
    {
        private static List<float> Draw(int seed)
        {
            ZzRandom.InitState(seed);
            return Enumerable.Range(0, 20).Select(i => i % 2 == 0 ? ZzRandom.Range(0, 100) : ZzRandom.Value).ToList();
        }

        [Fact]
        public void SameSeedRepeatsTheSequenceAndAnotherSeedDoesNot()
        {
            List<float> first = Draw(12345);
            UnityEngine.Random.InitState(7);
            UnityEngine.Random.Range(0, 10);
            Assert.Equal(first, Draw(12345));
            Assert.NotEqual(first, Draw(54321));
            Assert.All(first.Where((v, i) => i % 2 == 0), v => Assert.InRange(v, 0, 99));
        }

        [Fact]
        public void WeightedDrawNeverPicksZeroWeightsOrRepeats()
        {
            ZzRandom.InitState(3);
            for (int i = 0; i < 50; i++)
            {
                List<int> picked = WeightUtility.RandomGetIndexs(new List<int> {0, 5, 0, 1, 4}, 3);
                Assert.Equal(3, picked.Distinct().Count());
                Assert.DoesNotContain(0, picked);
                Assert.DoesNotContain(2, picked);
            }
            ZzRandom.InitState(3);
            int heavy = Enumerable.Range(0, 400).Count(i => WeightUtility.RandomGetIndexs(new List<int> {1, 9}, 1)[0] == 1);
            Assert.InRange(heavy, 320, 390);
        }
    }
}

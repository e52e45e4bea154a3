/*
 * Defines one upgradable stat and maps a level and a car's bonus to a value.
 */
using UnityEngine;
namespace CarEngine.Data
{
    public class Parameter : ScriptableObject
    {
        public float MinValue;
        public float MaxValue;

        public int upgradePriceStemPreLevel;

        /// <summary>
        /// With MinValue 100, bonus 1.2, MaxValue 200 and 5 cars: carStep is 20, the range is 120
        /// to 140 and step is 2, so level 3 gives 126.
        /// </summary>
        public float this[int level, float bonus]
        {
            get
            {
                var Minimum = MinValue * bonus;
                var Maximum = (float)System.Math.Round(Minimum + carStep, 2);

                var step = (Maximum - Minimum) / 10f;
                return Minimum + step * level;
            }
        }

        public float Diff => MaxValue - MinValue;

        public float carStep => (float)System.Math.Round(CarsCollection.GetStepBetweencars(Diff), 2);
    }
}

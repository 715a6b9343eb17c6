/*
 * Checks tMeas as a ring of 1000 readings: values are added, Measure computes the mean and
 * deviation, and ClearBuff resets everything. Each test builds its own instance, mostly through
 * AddValues, so no state is shared between tests.
 */
using System;
using Xunit;

namespace SensorWIM
{
    /// <summary>
    /// These are the tests of the tMeas ring, its mean and deviation, and ClearBuff.
    /// </summary>
    public class tMeasTests
    {
        /// <summary>
        /// Builds a new tMeas holding 1, 2, ..., Count in order, so slot i holds i + 1 until the
        /// ring wraps.
        /// </summary>
        private static tMeas AddValues(int Count)
        {
            tMeas Meas = new tMeas();
            for (int Value = 1; Value <= Count; Value++)
            {
                Meas.AddValue(Value);
            }
            return Meas;
        }

        [Fact]
        public void RingCountsValuesAndWrapsOnThe1001stAdd()
        {
            tMeas Meas = AddValues(3);
            Assert.Equal(3, Meas.GetPos());
            Assert.Equal(new[] { 1.0d, 2.0d, 3.0d }, new[] { Meas.GetValue(0), Meas.GetValue(1), Meas.GetValue(2) });

            Meas = AddValues(1000);
            Assert.Equal(1000, Meas.GetPos());
            Assert.False(Meas.GetBuffFull());

            // The 1001st value overwrites slot 0, the position restarts at 1 and the full flag is
            // set, while slot 999 keeps 1000.
            Meas.AddValue(1001);
            Assert.Equal(1, Meas.GetPos());
            Assert.True(Meas.GetBuffFull());
            Assert.Equal(1001.0d, Meas.GetValue(0));
            Assert.Equal(1000.0d, Meas.GetValue(999));
        }

        [Fact]
        public void MeanIsOnlySetByMeasure()
        {
            tMeas Meas = AddValues(5);
            // Before Measure both results stay at zero even though five values are stored.
            Assert.Equal(0.0d, Meas.GetMeanValue());
            Assert.Equal(0.0d, Meas.GetStdValue());
            Meas.Measure();
            Assert.Equal(3.0d, Meas.GetMeanValue());
        }

        [Fact]
        public void DeviationOfSeveralValues()
        {
            tMeas Meas = new tMeas();
            foreach (double Value in new[] { 2.0d, 4.0d, 4.0d, 4.0d, 5.0d, 5.0d, 7.0d, 9.0d })
            {
                Meas.AddValue(Value);
            }
            Meas.Measure();
            // The mean is 5 and the squared deviations sum to 32, so dividing by n - 1 = 7 gives
            // the sample deviation, checked to 12 decimal places.
            Assert.Equal(Math.Sqrt(32.0d / 7.0d), Meas.GetStdValue(), 12);
        }

        [Fact]
        public void MeanCountsAllSlotsAfterTheWrap()
        {
            tMeas Meas = AddValues(1001);
            Meas.Measure();
            // Slot 0 now holds 1001 instead of 1, so the 1000 slots sum to 500500 - 1 + 1001 =
            // 501500, and 501500 / 1000 = 501.5.
            Assert.Equal(501.5d, Meas.GetMeanValue());
        }

        [Fact]
        public void MeasureWithNoValuesOrOneValue()
        {
            tMeas Meas = new tMeas();
            Meas.Measure();
            // With no values the mean is expected to be NaN, as from 0 / 0, while the deviation
            // stays 0.
            Assert.True(double.IsNaN(Meas.GetMeanValue()));
            Assert.Equal(0.0d, Meas.GetStdValue());

            Meas.AddValue(7);
            Meas.Measure();
            Assert.Equal(7.0d, Meas.GetMeanValue());
            // A single value is expected to give a deviation of 0, even though n - 1 is 0 here.
            Assert.Equal(0.0d, Meas.GetStdValue());
        }

        [Fact]
        public void ClearBuffResetsEverything()
        {
            tMeas Meas = AddValues(1001);
            Meas.Measure();
            Meas.ClearBuff();
            Assert.Equal(0, Meas.GetPos());
            Assert.False(Meas.GetBuffFull());
            Assert.Equal(0.0d, Meas.GetMeanValue());
            Assert.Equal(0.0d, Meas.GetStdValue());
            // Every one of the 1000 slots must be zeroed, not just the position and flag.
            for (int Index = 0; Index < 1000; Index++)
            {
                Assert.Equal(0.0d, Meas.GetValue(Index));
            }
        }
    }
}

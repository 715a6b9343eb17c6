using System;
using System.Globalization;

namespace SensorWIM
{
    /// <summary>
    /// This adds each argument as one ADC reading, calls Measure and prints what tMeas gives.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            tMeas Meas = new tMeas();
            foreach (string Arg in args)
            {
                Meas.AddValue(double.Parse(Arg, CultureInfo.InvariantCulture));
            }
            Meas.Measure();
            Console.WriteLine("Pos: " + Meas.GetPos() + ", full: " + Meas.GetBuffFull());
            Console.WriteLine("Mean: " + Meas.GetMeanValue().ToString(CultureInfo.InvariantCulture));
            Console.WriteLine("StdDev: " + Meas.GetStdValue().ToString(CultureInfo.InvariantCulture));
        }
    }
}

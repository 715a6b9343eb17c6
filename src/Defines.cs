/*
 * Collects measurement samples in a 1000-slot ring buffer and computes their mean and sample
 * standard deviation on request. It also declares byte constants for receive-state values and
 * frame limits, and a struct with one field per frame part. Callers add values with AddValue, call
 * Measure, then read the results through GetMeanValue and GetStdValue.
 */
using System;

namespace SensorWIM
{
    /// <summary>
    /// Results keep their last computed values until Measure or ClearBuff runs, so adding values
    /// alone does not change them.
    /// </summary>
    class tMeas
    {
        private int Pos;
        private bool BuffFull;

        private double MeanValue;
        private double StdDev;

        private double[] BuffMeas = new double[1000];
        public tMeas()
        {
            MeanValue = 0.0d;
            StdDev = 0.0d;
            Pos = 0;
            BuffFull = false;
            for (int Index = 0; Index < 1000; Index++)
            {
                BuffMeas[Index] = 0.0d;
            }
        }
        /// <summary>
        /// Wraps lazily: Pos reaches 1000 after the 1000th value, and only the 1001st value resets
        /// it to 0, marks the buffer full, overwrites slot 0 and leaves Pos at 1.
        /// </summary>
        public void AddValue(double ADCValue)
        {
            if (Pos >= 1000)
            {
                Pos = 0;
                BuffFull = true;
            }
            BuffMeas[Pos++] = ADCValue;
        }
        public int GetPos()
        {
            return Pos;
        }
        public double GetValue(int Index)
        {
            return BuffMeas[Index];
        }
        public bool GetBuffFull()
        {
            return BuffFull;
        }
        public void Measure()
        {
            // The mean must be computed first, because CompStdValue reads MeanValue.
            CompMeanValue();
            CompStdValue();
        }
        private void CompMeanValue()
        {
            double Sum = 0.0d;
            int Len = 0;
            int Index;
            // Once the buffer has wrapped, all 1000 slots hold samples, so Pos no longer gives the
            // count.
            if (BuffFull)
                Len = 1000;
            else
                Len = Pos;
            for (Index = 0; Index < Len; Index++)
            {
                Sum += BuffMeas[Index];
            }
            MeanValue = Sum / Len;
        }
        public double GetMeanValue()
        {
            return MeanValue; 
        }
        private void CompStdValue()
        {
            int Len = 0;
            double Const;
            int Index;
            if (BuffFull)
                Len = 1000;
            else
                Len = Pos;
            // Fewer than two samples yield a deviation of 0.
            if (Len > 1)
            {
                StdDev = 0.0d;
                for (Index = 0; Index < Len; Index++)
                {
                    StdDev += Math.Pow(BuffMeas[Index] - MeanValue, 2);
                }
                // Divides by Len - 1 for the sample deviation: values 2 and 4 give mean 3, a
                // squared sum of 2 and a result of sqrt(2), about 1.414.
                Const = 1.0d / (Len - 1.0d);
                StdDev = Math.Sqrt(Const * StdDev);
            }
            else
                StdDev = 0.0d;
        }
        public double GetStdValue()
        {
            return StdDev;
        }       
        /// <summary>
        /// Returns the object to its constructor state, so the next AddValue writes slot 0 again.
        /// </summary>
        public void ClearBuff()
        {
            MeanValue = 0.0d;
            StdDev = 0.0d;
            Pos = 0;
            BuffFull = false;
            for (int Index = 0; Index < 1000; Index++)
            {
                BuffMeas[Index] = 0.0d;
            }
        }
    }

    static class ConstRxUSB
    {
        public const byte USB_RX_IDLE = 0;                // Czekanie na pre
        public const byte USB_RX_PREAM = 1;               // Czekanie na polecenie
        public const byte USB_RX_CMD = 2;                 // Czekanie na ilosc danych
        public const byte USB_RX_COUNT = 3;               // Czekanie na dane
        public const byte USB_RX_DATA = 4;                // Czekanie na CRC
        public const byte USB_RX_CRC = 5;                 // Decyzja o poprawnosci
        public const byte USB_RX_PROCCESS = 6;            // Pakiet poprawnie odebrany do przetworzenia

        public const byte PREAMBLE = 0xff;
        public const byte CMD_COUNT = 5;
        public const byte MAX_DATA_COUNT = 10;
    }

    /// <summary>
    /// Data is an array reference, so a default instance holds null there until an array is
    /// assigned.
    /// </summary>
    struct sFrame
    {
        public byte State;
        public byte Preamble;
        public byte Cmd;
        public byte Count;
        public byte tCount;
        public byte[] Data;
        public byte CRC;
        public byte CompCRC;
    }
}

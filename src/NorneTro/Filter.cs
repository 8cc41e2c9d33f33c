/*
 * Runs digital filters one sample at a time, keeping input and output history in object state
 * between calls. The four-argument constructor designs a cascade of second-order sections in
 * Setting. OnLineFilter then passes each sample through those sections in turn, with each
 * section's output feeding the next. The single-argument constructor gives Setting[0] the ten-slot
 * history that NotchFilter and NotchFilter4Pole both shift and read. MovingAverageFilter keeps its
 * own ring buffer in MAF and MAFCounter.
 */
using System;

namespace NorneTro
{
    public class Filter
    {
        /// <summary>
        /// OnLineFilter runs npoles / 2 sections. After the single-argument constructor this stays
        /// 0, so OnLineFilter returns its input unchanged.
        /// </summary>
        private int npoles;
        /// <summary>
        /// 0 selects lowpass and 1 selects highpass in OnLineFilter. The notch methods take their
        /// own Mode parameter, which hides this field.
        /// </summary>
        private int Mode;

        /// <summary>
        /// p holds recent inputs and q recent outputs. The newest value sits at index 0 for
        /// OnLineFilter but at the highest used index for the notch methods. OnLineFilter applies
        /// a, b1 and b2, while r, theta and scale are only kept from their derivation.
        /// </summary>
        public struct FilterSetting
        {
            public double[] p;
            public double[] q;
            public double r;
            public double scale;
            public double theta;
            public double a;
            public double b1;
            public double b2;
        }

        /// <summary>
        /// Ten entries, so npoles up to 21 fits. Entries that a constructor does not fill keep null
        /// p and q.
        /// </summary>
        public FilterSetting[] Setting = new FilterSetting[10];

        /// <summary>
        /// Because MovingAverageFilter wraps MAFCounter at 10, only slots 0 to 9 are used when the
        /// counter starts at 0.
        /// </summary>
        public double[] MAF = new double[20];
        public int MAFCounter = 0;

        /// <summary>
        /// Initialize Setting array for later used
        /// </summary>
        public Filter(double Baseline)
        {
            // The loop runs once, so only Setting[0] gets arrays. Ten slots cover indices 0 to 8
            // for NotchFilter4Pole and 0 to 4 for NotchFilter. Both methods start from Baseline
            // history rather than zeros.
            for (int i = 0; i < 1; i++)
            {
                Array.Resize(ref Setting[i].p, 10);
                Array.Resize(ref Setting[i].q, 10);
                Setting[i].p[0] = Baseline;
                Setting[i].p[1] = Baseline;
                Setting[i].p[2] = Baseline;
                Setting[i].p[3] = Baseline;
                Setting[i].p[4] = Baseline;
                Setting[i].p[5] = Baseline;
                Setting[i].p[6] = Baseline;
                Setting[i].p[7] = Baseline;
                Setting[i].p[8] = Baseline;
                Setting[i].p[9] = Baseline;
                Setting[i].q[0] = Baseline;
                Setting[i].q[1] = Baseline;
                Setting[i].q[2] = Baseline;
                Setting[i].q[3] = Baseline;
                Setting[i].q[4] = Baseline;
                Setting[i].q[5] = Baseline;
                Setting[i].q[6] = Baseline;
                Setting[i].q[7] = Baseline;
                Setting[i].q[8] = Baseline;
                Setting[i].q[9] = Baseline;
            }
        }


        public Filter(double f3db, int PoleNumbers, string FilterMode, double Baseline)
        {

            npoles = PoleNumbers;

            // Only the exact string "Lowpass" gives lowpass. Any other string, including null,
            // gives highpass.
            if (FilterMode == "Lowpass")
                Mode = 0;
            else
                Mode = 1;

            // This is integer division, so a PoleNumbers of 3 yields one section, while theta
            // still divides by the full npoles.
            for (int i = 0; i < npoles / 2; i++)
            {
                Array.Resize(ref Setting[i].p, 4);
                Array.Resize(ref Setting[i].q, 4);
                if (Mode == 0)
                {
                    // Example: f3db 0.25 and npoles 2 give r = 2·tan(π/4) = 2 and theta = π/4.
                    // Then scale = 4 + 8·0.7071 + 4 ≈ 13.657, a ≈ 0.2929, b1 = 0 and b2 ≈ 0.1716.
                    // The gain for a constant input is then a·4/(1+b1+b2) = 1. Abs makes a
                    // negative f3db act like a positive one.
                    Setting[i].r = 2 * Math.Tan(Math.PI * Math.Abs(f3db));
                    Setting[i].theta = Math.PI * (2 * i + 1) / (2 * npoles);
                    Setting[i].scale = 4 + 4 * Setting[i].r * Math.Sin(Setting[i].theta) + Setting[i].r * Setting[i].r;
                    Setting[i].a = Setting[i].r * Setting[i].r / Setting[i].scale;
                    Setting[i].b1 = (2 * Setting[i].r * Setting[i].r - 8) / Setting[i].scale;
                    Setting[i].b2 = (4 - 4 * Setting[i].r * Math.Sin(Setting[i].theta) + Setting[i].r * Setting[i].r) / Setting[i].scale;

                    // p[2] and q[0] stay zero here, but OnLineFilter overwrites both before
                    // reading them.
                    Setting[i].p[0] = Baseline;
                    Setting[i].p[1] = Baseline;

                    Setting[i].q[1] = Baseline;

                    Setting[i].q[2] = Baseline;
                }
                else
                {

                    Setting[i].r = 2 * Math.Tan(Math.PI * Math.Abs(f3db));
                    Setting[i].theta = Math.PI * (2 * i + 1) / (2 * npoles);
                    Setting[i].scale = 4 + 4 * Setting[i].r * Math.Sin(Setting[i].theta) + Setting[i].r * Setting[i].r;
                    // Only the gain differs from the lowpass branch. Combined with the 1, -2, 1
                    // numerator in OnLineFilter, a constant input adds nothing to the output.
                    Setting[i].a = 4 / Setting[i].scale;
                    Setting[i].b1 = (2 * Setting[i].r * Setting[i].r - 8) / Setting[i].scale;
                    Setting[i].b2 = (4 - 4 * Setting[i].r * Math.Sin(Setting[i].theta) + Setting[i].r * Setting[i].r) / Setting[i].scale;

                    Setting[i].p[0] = Baseline;
                    Setting[i].p[1] = Baseline;

                    Setting[i].q[1] = Baseline;

                    Setting[i].q[2] = Baseline;
                }
            }



        }


        public double NotchFilter4Pole(int Mode, double Input)
        {
            // Any Mode other than 1 returns the input and leaves the history untouched. This
            // method needs at least nine slots, which only the single-argument constructor
            // provides; the other constructor gives four.
            if (Mode == 1)
            {
                double scaler = 1.256779951;
                double b = 7.999842150;
                double c = 27.999052909;
                double d = 55.997632288;
                double f = 69.996843056;

                double k1, k2, k3, k4, k5, k6, k7, k8;

                k1 = -0.9993434654;
                k2 = 7.9952462832;
                k3 = -27.985264856;
                k4 = 55.974651316;
                k5 = -69.973861071;
                k6 = 55.983842411;
                k7 = -27.994456029;
                k8 = 7.9991854128;
                // Drops the oldest input and stores the scaled new sample at index 8. Slot 9 is
                // never used.
                Setting[0].p[0] = Setting[0].p[1];
                Setting[0].p[1] = Setting[0].p[2];
                Setting[0].p[2] = Setting[0].p[3];
                Setting[0].p[3] = Setting[0].p[4];
                Setting[0].p[4] = Setting[0].p[5];
                Setting[0].p[5] = Setting[0].p[6];
                Setting[0].p[6] = Setting[0].p[7];
                Setting[0].p[7] = Setting[0].p[8];
                Setting[0].p[8] = Input / scaler;

                Setting[0].q[0] = Setting[0].q[1];
                Setting[0].q[1] = Setting[0].q[2];
                Setting[0].q[2] = Setting[0].q[3];
                Setting[0].q[3] = Setting[0].q[4];
                Setting[0].q[4] = Setting[0].q[5];
                Setting[0].q[5] = Setting[0].q[6];
                Setting[0].q[6] = Setting[0].q[7];
                Setting[0].q[7] = Setting[0].q[8];
                // The input weights are symmetric (1, -b, c, -d, f, -d, c, -b, 1), and k1 to k8
                // weight the previous outputs from oldest to newest. The result stored at q[8]
                // shifts into q[7] on the next call.
                Setting[0].q[8] = Setting[0].p[0] + Setting[0].p[8] -
                    b * (Setting[0].p[1] + Setting[0].p[7]) +
                    c * (Setting[0].p[2] + Setting[0].p[6]) -
                    d * (Setting[0].p[3] + Setting[0].p[5]) +
                    f * Setting[0].p[4] +
                    k1 * Setting[0].q[0] + k2 * Setting[0].q[1] + k3 * Setting[0].q[2] + k4 * Setting[0].q[3] + k5 * Setting[0].q[4]
                    + k6 * Setting[0].q[5] + k7 * Setting[0].q[6] + k8 * Setting[0].q[7];
                return Setting[0].q[8];
            }
            else
                return Input;
        }

       /// <summary>
        /// Notch Filter
        /// </summary>
       /// <param name="Mode">0 : turn off, 1: turn on</param>
        public double NotchFilter(int Mode, double Input)
        {
            // This uses slots 0 to 4 of the same Setting[0] arrays that NotchFilter4Pole shifts,
            // so calling both methods on one object mixes their histories.
            if (Mode == 1)
            {
                double scaler = 1.000177533;
                double b = 3.999921075;
                double c = 5.9998421516;
                double d = -0.9996446325;
                double e = 3.9988549305;
                double f = -5.9987759509;
                double g = 3.9995656514;
            

                Setting[0].p[0] = Setting[0].p[1];
                Setting[0].p[1] = Setting[0].p[2];
                Setting[0].p[2] = Setting[0].p[3];
                Setting[0].p[3] = Setting[0].p[4];
                Setting[0].p[4] = Input / scaler;

                Setting[0].q[0] = Setting[0].q[1];
                Setting[0].q[1] = Setting[0].q[2];
                Setting[0].q[2] = Setting[0].q[3];
                Setting[0].q[3] = Setting[0].q[4];
                // The input weights are 1, -b, c, -b, 1 over p[0] to p[4]. The feedback weights d,
                // e, f and g apply to q[0], the oldest output, through q[3], the newest.
                Setting[0].q[4] = Setting[0].p[0] + Setting[0].p[4] -
                    b * (Setting[0].p[1] + Setting[0].p[3]) +
                    c * Setting[0].p[2] +
                    d * Setting[0].q[0] +
                    e * Setting[0].q[1] +
                    f * Setting[0].q[2] +
                    g * Setting[0].q[3];
                return Setting[0].q[4];
            }
            else
                return Input;
        }


        /// <summary>
        /// Lowpass or highpass filter, depending on the mode given at construction
        /// </summary>
        public double OnLineFilter(double Input)
        {
            // Filter input data sample by sample
            // ----  Lowpass and Highpass  recursive IIR filter
            // ----  npoles IIR filter order ( eg. npoles=2 -> 2nd order filter )
            // ----  (npoles should be an even number)


            int i;
            double Input1 = Input;


            // Each section's output replaces Input1, so the next section filters the already
            // filtered value.
            for (i = 0; i < npoles / 2; i++)
            {
                // The shift comes first, so p[0] holds the current sample and p[1], p[2] the two
                // before it.
                Setting[i].p[2] = Setting[i].p[1]; Setting[i].p[1] = Setting[i].p[0]; Setting[i].p[0] = Input1;

                // With the constructor example's section and Baseline 0, a first lowpass input of
                // 1 gives q[0] = 0.2929·(1+0+0) ≈ 0.2929.
                if (Mode == 0)
                {
                    //lowpass

                    Setting[i].q[0] = Setting[i].a * (Setting[i].p[0] + 2 * Setting[i].p[1] + Setting[i].p[2]) - Setting[i].b1 * Setting[i].q[1] - Setting[i].b2 * Setting[i].q[2];


                }
                else
                {
                    //highpass
                    Setting[i].q[0] = Setting[i].a * (Setting[i].p[0] - 2 * Setting[i].p[1] + Setting[i].p[2]) - Setting[i].b1 * Setting[i].q[1] - Setting[i].b2 * Setting[i].q[2];
                }


                // The outputs shift only after q[0] is computed, so the next call reads the last
                // two outputs from q[1] and q[2].
                Setting[i].q[2] = Setting[i].q[1]; Setting[i].q[1] = Setting[i].q[0];
                Input1 = Setting[i].q[0];

            }
            return Input1;
        }


        public double MovingAverageFilter(double Input)
        {
            double output=0;

            // The counter wraps at 10, so the next write replaces the oldest of the last ten
            // samples.
            MAF[MAFCounter] = Input;
            MAFCounter++;

            if (MAFCounter >= 10)
                MAFCounter = 0;

            // The sum is always divided by 10, so the zero-filled slots lower early results: a
            // first input of 5 returns 0.5.
            for (int i = 0; i < 10; i++)
            {
                output += MAF[i];
            }
            output /= 10;


            return output;
        }



    }
}

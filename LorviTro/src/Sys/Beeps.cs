/*
 * Plays tones through the kernel32 Beep call: a single default tone, repeated tones that can rise
 * in pitch and length, and melodies stored as flat arrays of frequency and duration pairs. Every
 * overload ends in the extern Beep, and each stops playing at the first call that returns false.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace LorviTro.Sys
{
	[SuppressUnmanagedCodeSecurity]
	public static class Beeps
	{
		/// <summary>
		/// Takes a frequency in hertz and a duration in milliseconds; every caller here treats a
		/// false return as a reason to stop.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = false, EntryPoint = "Beep", ExactSpelling = true)]
		public extern static bool Beep([In] int frecuency, [In] int duration);

		/// <summary>
		/// Alternating frequency and duration values, the layout both melody overloads read: an
		/// even index holds a tone and the next index holds its length.
		/// </summary>
		public readonly static short[] MelodyDown = new short[]
		{
			330,
			400,
			440,
			400,
			523,
			400,
			494,
			400,
			440,
			400,
			523,
			400,
			440,
			400,
			494,
			400,
			440,
			400,
			349,
			400,
			392,
			400,
			330,
			1200
		};

		public readonly static short[] MelodyUp = new short[]
		{
			587,
			200,
			784,
			200,
			784,
			100,
			784,
			100,
			784,
			200,
			784,
			200,
			988,
			200,
			1174,
			200,
			988,
			100,
			880,
			100,
			784,
			200,
			880,
			200,
			880,
			200,
			880,
			200,
			880,
			200,
			740,
			200,
			880,
			200,
			740,
			100,
			659,
			100,
			587,
			100,
			587,
			100,
			784,
			200,
			784,
			200,
			784,
			200,
			784,
			200,
			988,
			200,
			1174,
			200,
			988,
			100,
			880,
			100,
			784,
			200,
			880,
			200,
			880,
			200,
			587,
			200,
			740,
			200,
			784,
			100,
			784,
			100,
			784,
			100,
			784,
			100,
			784,
			100,
			784,
			100,
			784,
			200
		};

		public static void Beep()
		{
			Beep(800, 750, 1, false);
		}

		public static void Beep(int count, bool increase)
		{
			// Rising mode starts low and short (200 Hz, 300 ms) and grows each repeat; otherwise
			// every repeat is a fixed 800 Hz, 500 ms tone.
			if (increase)
				Beep(200, 300, count, true);
			else
				Beep(800, 500, count, false);
		}

		public static void Beep(short[] melody)
		{
			int count = melody.Length;
			if (count < 2)
				return;

			int index = 0;
			do
			{
				int val = melody[index];;
				// A frequency below 37 or a duration below 5 makes the pair silent: it is skipped
				// with no tone and no wait.
				if (val >= 37)
				{
					int dur = melody[index + 1];
					if (dur >= 5 && !Beep(val, dur))
						return;
				}
			}while ((index += 2) < count);
		}

		public static void Beep(int[] melody)
		{
			int count = melody.Length;
			if (count < 2)
				return;

			int index = 0;
			do
			{
				int val = melody[index];
				// Unlike the short[] overload, values are also capped here, since an int can
				// exceed 32767 Hz or 10000 ms.
				if (val >= 37 && val <= 32767)
				{
					int dur = melody[index + 1];
					if (dur >= 5 && dur <= 10000 && !Beep(val, dur))
						return;
				}
			}while ((index += 2) < count);
		}

		public static void Beep(int frecuency, int duration, int count, bool increase)
		{
			if (count < 1)
				return;

			int index = 0;
			do
			{
				if (!Beep(frecuency, duration))
					return;

				if (increase)
				{
					// Each step adds half: 200, 300, 450, 675, 1012, 1518, 2277, 3415 Hz while the
					// duration goes 300, 450, 675, 1012 ms and then stops growing; once both caps
					// are reached, rising turns off and the last tone repeats.
					if (frecuency < 2500)
					{
						frecuency = (frecuency + (frecuency >> 1));
						if (duration < 1000) duration = (duration + (duration >> 1));
					} else if (duration < 1000) duration = (duration + (duration >> 1));
					else increase = false;
				}
			}while ((++index) != count);
		}
	}
}

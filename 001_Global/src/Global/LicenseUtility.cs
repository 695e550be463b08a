/*
 * Builds, encodes, decodes and checks a license record tied to one machine. The record holds a
 * computer ID, an allowed program version, an expiry date, a device count, and four feature
 * modules that each have a state and a usage limit. Generate packs these fields into two 15-byte
 * blocks, reorders each block through a fixed index table and writes it as 24 base-32 characters
 * plus a check character, then swaps a few letters; Load reverses each step to fill the fields.
 * Validate compares the stored ID with the tail of a BIOS-serial hash, which FingerPrint caches in
 * a static field, checks the expiry against the clock, and checks the version against the running
 * assembly.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Reflection;
using System.Xml.XPath;
using System.Management;
using System.Globalization;

namespace Global
{
	[Serializable()]
	public class LicenseUtility
	{
		#region Private Variables
		/// <summary>
		/// Length in days of the license built by GenerateTemporary.
		/// </summary>
		private const int DAYS = 30;
		private string computerID = "";
		private Version winsertVersion = new Version();
		private DateTime generationDate = DateTime.Now;
		/// <summary>
		/// A fresh instance starts with an expiry of yesterday, so its expiry check fails until a
		/// date is loaded or set.
		/// </summary>
		private DateTime expiredDate = DateTime.Now.AddDays(-1);
		private short devices = 1;
		private Module printing = new Module(Module.States.Off, 0);
		private Module signing = new Module(Module.States.Off, 0);
		private Module archiving = new Module(Module.States.Off, 0);
		private Module mailing = new Module(Module.States.Off, 0);
		#endregion
		#region Public Variables
		public enum ModuleType
		{
			Printing,
			Signing,
			Archiving,
			Mailing
		}
		public enum ValidateState
		{
			Valid,
			Expired,
			InvalidFingerPrint,
			NewerVersion,
			ModuleNoLicensed,
			ModuleMaximumCounter
		}
		/// <summary>
		/// Sentinel that Validate exempts from the expiry check. It survives a Generate/Load round
		/// trip: 15*10000 + 3*1000000 + 1800 = 3151800, which fits in the three date bytes and
		/// decodes back to day 15, month 3, year 1800.
		/// </summary>
		public static readonly DateTime UnlimitedTime = DateTime.ParseExact("15/03/1800", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
		public string ComputerID
		{
			get { return computerID; }
			set { computerID = value; }
		}
		public Version WinsertVersion
		{
			get { return winsertVersion; }
			set { winsertVersion = value; }
		}
		public DateTime GenerationDate
		{
			get { return generationDate; }
			set { generationDate = value; }
		}
		public DateTime ExpiredDate
		{
			get { return expiredDate; }
			set { expiredDate = value; }
		}
		public short DaysLeft
		{
			// TimeSpan.Days truncates toward zero, so any time less than a day before expiry gives
			// 0, and the value turns negative after expiry.
			get { return (short)(ExpiredDate.Subtract(DateTime.Now).Days); }
		}
		public short Devices
		{
			get { return devices; }
			set { devices = value; }
		}
		public Module Printing
		{
			get { return printing; }
			set { printing = value; }
		}
		public Module Signing
		{
			get { return signing; }
			set { signing = value; }
		}
		public Module Archiving
		{
			get { return archiving; }
			set { archiving = value; }
		}
		public Module Mailing
		{
			get { return mailing; }
			set { mailing = value; }
		}
		#endregion
		#region Generate
		/// <summary>
		/// Index table for the first block. Generate reads bytes through it and Load writes them
		/// back through it, so both must use the same table, and it must stay a permutation of
		/// 0..14.
		/// </summary>
		private byte[] scramble = { 5, 8, 1, 12, 9, 7, 6, 3, 0, 13, 2, 10, 4, 11, 14 }; //15 bytes
		/// <summary>
		/// Index table for the second, counter-carrying block, used the same way as the first.
		/// </summary>
		private byte[] scramble2 = { 5, 8, 1, 12, 9, 7, 6, 3, 0, 13, 2, 10, 4, 11, 14 }; //15 bytes
		public LicenseUtility()
		{

		}
		/// <summary>
		/// Builds a license for the current machine that lasts DAYS days from today, allows 10
		/// devices, turns all four modules On, and takes its version from the executing assembly.
		/// </summary>
		public static LicenseUtility GenerateTemporary()
		{
			LicenseUtility license = new LicenseUtility();
			// The MD5 hex string has 32 digits once the dashes are removed, so this takes the last
			// six, matching Validate's Substring(26, 6).
			license.ComputerID = FingerPrint.Value().Replace("-", "").Substring(FingerPrint.Value().Replace("-", "").Length - 6, 6);
			license.WinsertVersion = Assembly.GetExecutingAssembly().GetName().Version;
			license.GenerationDate = DateTime.Today;
			license.ExpiredDate = license.GenerationDate.AddDays(LicenseUtility.DAYS);
			license.Devices = 10;
			license.Printing = new Module(Module.States.On, 0);
			license.Signing = new Module(Module.States.On, 0);
			license.Archiving = new Module(Module.States.On, 0);
			license.Mailing = new Module(Module.States.On, 0);
			return license;
		}
		/// <summary>
		/// Returns false on a bad length or a bad check character, and in those cases no field has
		/// changed yet. A computer-ID mismatch in the second block returns false only after the
		/// first block's fields have already been assigned.
		/// </summary>
		public bool Load(string licensecode)
		{
			//decode
			string code = CharReplace(licensecode, false);
			// A 25-character code carries only the first block. Padding with '0' makes the second
			// block all zero digits, whose digit sum 0 matches the '0' check character.
			if (code.Length == 25) code = code.PadRight(50, '0');
			if (code.Length != 50) return false;

			//checkSum1
			byte[] data = new byte[15];
			byte[] data2 = new byte[15];
			byte checkSum = 0;

			// Each of the three groups turns 8 base-32 digits, least significant first, into a
			// 40-bit value, which is split into 5 bytes. The check value is the sum mod 32 of all
			// 24 digits.
			for (int i = 0; i < 3; i++)
			{
				long convert = 0;
				//form 8 character code to 5 byte data
				for (int j = 0; j < 8; j++)
				{
					char c = code.ToCharArray(i * 8 + j, 1)[0];
					// Maps '0'..'9' to 0..9 and letters from 'A' to 10 upward.
					byte b = (byte)(c > '9' ? c - 'A' + 10 : c - '0');
					convert += b * (long)Math.Pow(32, j);
					checkSum = (byte)((checkSum + b) % 32);
				}
				for (int j = 0; j < 5; j++)
				{
					// Byte j of the group value goes to position scramble[i*5+j], which undoes the
					// reordering done in Generate.
					data[scramble[i * 5 + j]] = (byte)((convert / (long)Math.Pow(256, j)) % 256);
				}
			}
			if (checkSum != (byte)(code.ToCharArray(24, 1)[0] > '9' ?
				code.ToCharArray(24, 1)[0] - 'A' + 10 : code.ToCharArray(24, 1)[0] - '0'))
			{
				return false;
			}
			checkSum = 0;
			//checkSum2
			for (int i = 0; i < 3; i++)
			{
				long convert = 0;
				//form 8 character code to 5 byte data
				for (int j = 0; j < 8; j++)
				{
					// Offset 25 skips the first block's 24 digits and its check character.
					char c = code.ToCharArray(i * 8 + j + 25, 1)[0];
					byte b = (byte)(c > '9' ? c - 'A' + 10 : c - '0');
					convert += b * (long)Math.Pow(32, j);
					checkSum = (byte)((checkSum + b) % 32);
				}
				for (int j = 0; j < 5; j++)
				{
					data2[scramble2[i * 5 + j]] = (byte)((convert / (long)Math.Pow(256, j)) % 256);
				}
			}
			if (checkSum != (byte)(code.ToCharArray(49, 1)[0] > '9' ?
				code.ToCharArray(49, 1)[0] - 'A' + 10 : code.ToCharArray(49, 1)[0] - '0'))
			{
				return false;
			}
			// Rebuilds the six-digit uppercase hex ID; PadLeft keeps two digits per byte, so 0x0A
			// becomes "0A".
			ComputerID = data[0].ToString("X").PadLeft(2, '0');
			ComputerID += data[1].ToString("X").PadLeft(2, '0');
			ComputerID += data[2].ToString("X").PadLeft(2, '0');

			// The version is packed as major*10000 + minor*100 + build, so 2.5.13 is stored as
			// 20513. Each part must stay within 0..99, and the revision is not stored.
			int ss = data[3] + data[4] * 256 + data[5] * 65536;
			WinsertVersion = new Version(ss / 10000 % 100, ss / 100 % 100, ss % 100);
			// The date is packed as month*1000000 + day*10000 + year across three bytes. The time
			// part decodes to midnight.
			int sd = data[6] + data[7] * 256 + data[8] * 65536;
			ExpiredDate = new DateTime(
				sd % 10000, // 4 digit
				sd / 1000000 % 100, //2 digit month
				sd / 10000 % 100 // 2 digit day
			);
			Devices = (short)(data[9] + data[10] * 256);
			// One decimal digit per module state: Printing is the units digit, Signing the tens,
			// Archiving the hundreds and Mailing the thousands. For example, 2001 gives Printing
			// On, Signing Off, Archiving Off and Mailing Counter.
			short feature = (short)(data[11] + data[12] * 256);
			//0 = off; 1 = on; 2 = counter
			Printing.State = (Module.States)(feature % 10); feature /= 10;
			Signing.State = (Module.States)(feature % 10); feature /= 10;
			Archiving.State = (Module.States)(feature % 10); feature /= 10;
			Mailing.State = (Module.States)(feature % 10);
			// The second block is read only when a module is in Counter, CounterYearly or
			// CounterMonthly. That block must repeat the same computer ID.
			if (Printing.State >= Module.States.Counter || Signing.State >= Module.States.Counter || Archiving.State >= Module.States.Counter || Mailing.State >= Module.States.Counter)
			{
				string s = data2[0].ToString("X").PadLeft(2, '0') + data2[1].ToString("X").PadLeft(2, '0') + data2[2].ToString("X").PadLeft(2, '0');
				if (s != ComputerID) return false;
				// Each limit is a 24-bit little-endian value.
				Printing.Counter = data2[3] + data2[4] * 256 + data2[5] * 65536;
				Signing.Counter = data2[6] + data2[7] * 256 + data2[8] * 65536;
				Archiving.Counter = data2[9] + data2[10] * 256 + data2[11] * 65536;
				Mailing.Counter = data2[12] + data2[13] * 256 + data2[14] * 65536;
			}
			return LoadCounters();
		}
		public bool LoadCounters()
		{
			return true;
		}
		public bool AdvanceCounter(ModuleType module)
		{
			return true;
		}
		/// <summary>
		/// ComputerID must hold at least six hex digits, or Substring or Convert.ToByte throws. The
		/// result is 50 characters.
		/// </summary>
		public string Generate()
		{
			string code = "";
			Random random = new Random();
			byte[] data = new byte[15];
			byte[] data2 = new byte[15];
			int i;
			for (i = 0; i < 3; i++)
			{
				data[i] = Convert.ToByte(ComputerID.Substring(i * 2, 2), 16);
				data2[i] = Convert.ToByte(ComputerID.Substring(i * 2, 2), 16);
			}

			int ss = WinsertVersion.Major * 10000 + WinsertVersion.Minor * 100 + WinsertVersion.Build;
			data[3] = (byte)(ss % 256);
			data[4] = (byte)(ss / 256 % 256);
			data[5] = (byte)(ss / 65536);
			int sd = ExpiredDate.Day * 10000 + ExpiredDate.Month * 1000000 + ExpiredDate.Year;
			data[6] = (byte)(sd % 256);
			data[7] = (byte)(sd / 256 % 256);
			data[8] = (byte)(sd / 65536 % 256);
			data[9] = (byte)(Devices % 256);
			data[10] = (byte)(Devices / 256 % 256);
			// The inverse of Load's digit-per-module decoding; state values above 9 would not
			// survive it.
			short feature = (short)((int)Printing.State + (int)Signing.State * 10 + (int)Archiving.State * 100 + (int)Mailing.State * 1000);
			data[11] = (byte)(feature % 256);
			data[12] = (byte)(feature / 256 % 256);
			// Bytes 13 and 14 are random and ignored by Load, so the same license yields a
			// different code on each call.
			data[13] = (byte)random.Next(256);
			data[14] = (byte)random.Next(256);

			data2[3] = (byte)(Printing.Counter % 256);
			data2[4] = (byte)(Printing.Counter / 256 % 256);
			data2[5] = (byte)(Printing.Counter / 65536 % 256);
			data2[6] = (byte)(Signing.Counter % 256);
			data2[7] = (byte)(Signing.Counter / 256 % 256);
			data2[8] = (byte)(Signing.Counter / 65536 % 256);
			data2[9] = (byte)(Archiving.Counter % 256);
			data2[10] = (byte)(Archiving.Counter / 256 % 256);
			data2[11] = (byte)(Archiving.Counter / 65536 % 256);
			data2[12] = (byte)(Mailing.Counter % 256);
			data2[13] = (byte)(Mailing.Counter / 256 % 256);
			data2[14] = (byte)(Mailing.Counter / 65536 % 256);

			byte checkSum = 0;
			for (i = 0; i < 3; i++)
			{
				// Byte scramble[i*5+k] is placed at weight 256^k, forming a 40-bit value that Load
				// splits apart again.
				long convert = data[scramble[i * 5]] + data[scramble[i * 5 + 1]] * 256L +
					data[scramble[i * 5 + 2]] * 65536L + data[scramble[i * 5 + 3]] * 16777216L +
					data[scramble[i * 5 + 4]] * 4294967296L;
				for (int j = 0; j < 8; j++)
				{
					// 5 bit a convert
					byte x = (byte)((convert / (long)Math.Pow(32L, j)) % 32);
					char xx = (char)(x < 10 ? x + 48 : x - 10 + 65);
					code += xx;
					checkSum = (byte)((checkSum + x) % 32);
				}
			}
			// Appends the digit sum mod 32 as one base-32 character.
			code += (char)(checkSum < 10 ? checkSum + '0' : checkSum - 10 + 'A');

			checkSum = 0;
			for (i = 0; i < 3; i++)
			{
				long convert = data2[scramble2[i * 5]] + data2[scramble2[i * 5 + 1]] * 256L +
					data2[scramble2[i * 5 + 2]] * 65536L + data2[scramble2[i * 5 + 3]] * 16777216L +
					data2[scramble2[i * 5 + 4]] * 4294967296L;
				for (int j = 0; j < 8; j++)
				{
					// 5 bit a convert
					byte x = (byte)((convert / (long)Math.Pow(32L, j)) % 32);
					char xx = (char)(x < 10 ? x + 48 : x - 10 + 65);
					code += xx;
					checkSum = (byte)((checkSum + x) % 32);
				}
			}
			code += (char)(checkSum < 10 ? checkSum + '0' : checkSum - 10 + 'A');

			return CharReplace(code, true);
		}
		/// <summary>
		/// Raw digits only reach 'V', so W, X and Y never occur before the swap. That keeps the
		/// O/W, B/X and I/Y exchange reversible. ToUpper also lets lowercase input load.
		/// </summary>
		private string CharReplace(string before, bool direction)
		{
			string replace = before.ToUpper();
			replace = replace.Replace(direction ? "O" : "W", direction ? "W" : "O");
			replace = replace.Replace(direction ? "B" : "X", direction ? "X" : "B");
			replace = replace.Replace(direction ? "I" : "Y", direction ? "Y" : "I");
			return replace;
		}
		#endregion
		#region Validate
		/// <summary>
		/// Checks run in order: fingerprint, then expiry, then version, and the first failure is
		/// returned. Only Major and Minor are compared, so a running build that is older or equal
		/// passes.
		/// </summary>
		public ValidateState Validate()
		{
			// If no BIOS serial was found, the fingerprint is empty and Substring throws
			// ArgumentOutOfRangeException.
			if (ComputerID != FingerPrint.Value().Replace("-", "").Substring(26, 6))
			{
				return ValidateState.InvalidFingerPrint;
			}
			// The comparison is against the current time, and loaded dates are at midnight, so a
			// license stops at the start of its expiry day.
			if (ExpiredDate <= DateTime.Now && ExpiredDate != UnlimitedTime)
			{
				return ValidateState.Expired;
			}
			if (Assembly.GetExecutingAssembly().GetName().Version.Major >
				WinsertVersion.Major ||
				(Assembly.GetExecutingAssembly().GetName().Version.Major ==
				WinsertVersion.Major &&
				Assembly.GetExecutingAssembly().GetName().Version.Minor >
				WinsertVersion.Minor))
			{
				return ValidateState.NewerVersion;
			}
			return ValidateState.Valid;
		}
		/// <summary>
		/// Applies the general checks first, then the chosen module's state and usage limit.
		/// </summary>
		public ValidateState Validate(ModuleType module)
		{
			LoadCounters();
			if (Validate() != ValidateState.Valid)
			{
				return Validate();
			}
			switch (module)
			{
				case ModuleType.Printing:
					if (Printing.State == Module.States.Off)
					{
						return ValidateState.ModuleNoLicensed;
					}
					// In any counter state, usage Current at or above the limit Counter fails; a
					// counter state with limit 0 therefore always fails.
					if ((Printing.State == Module.States.Counter ||
						Printing.State == Module.States.CounterMonthly ||
						Printing.State == Module.States.CounterYearly) &&
						Printing.Counter <= Printing.Current)
					{
						return ValidateState.ModuleMaximumCounter;
					}
					return ValidateState.Valid;
				case ModuleType.Signing:
					if (Signing.State == Module.States.Off)
					{
						return ValidateState.ModuleNoLicensed;
					}
					if ((Signing.State == Module.States.Counter ||
						Signing.State == Module.States.CounterMonthly ||
						Signing.State == Module.States.CounterYearly) &&
						Signing.Counter <= Signing.Current)
					{
						return ValidateState.ModuleMaximumCounter;
					}
					return ValidateState.Valid;
				case ModuleType.Archiving:
					if (Archiving.State == Module.States.Off)
					{
						return ValidateState.ModuleNoLicensed;
					}
					if ((Archiving.State == Module.States.Counter ||
						Archiving.State == Module.States.CounterMonthly ||
						Archiving.State == Module.States.CounterYearly) &&
						Archiving.Counter <= Archiving.Current)
					{
						return ValidateState.ModuleMaximumCounter;
					}
					return ValidateState.Valid;
				case ModuleType.Mailing:
					if (Mailing.State == Module.States.Off)
					{
						return ValidateState.ModuleNoLicensed;
					}
					if ((Mailing.State == Module.States.Counter ||
						Mailing.State == Module.States.CounterMonthly ||
						Mailing.State == Module.States.CounterYearly) &&
						Mailing.Counter <= Mailing.Current)
					{
						return ValidateState.ModuleMaximumCounter;
					}
					return ValidateState.Valid;
			}
			// Reached only for a ModuleType value outside the four named members.
			return ValidateState.ModuleNoLicensed;
		}
		#endregion
		#region License Object
		/// <summary>
		/// One feature's state, its usage limit Counter and its used amount Current.
		/// </summary>
		[Serializable()]
		public class Module
		{
			#region Private Variables
			private States state;
			private int counter;
			private int current;
			#endregion
			#region Public Variables
			/// <summary>
			/// Numeric order matters: Load stores states as single decimal digits and treats every
			/// value from Counter upward as limited.
			/// </summary>
			public enum States
			{
				Off,
				On,
				Counter,
				CounterYearly,
				CounterMonthly
			}
			public States State
			{
				get { return state; }
				set { state = value; }
			}
			public int Counter
			{
				get { return counter; }
				set { counter = value; }
			}
			public int Current
			{
				get { return current; }
				set { current = value; }
			}
			#endregion
			public Module(States state, int counter)
			{
				State = state;
				Counter = counter;
				Current = 0;
			}
			public Module(States state, int counter, int current)
			{
				State = state;
				Counter = counter;
				Current = current;
			}
		}
		public class FingerPrint
		{
			/// <summary>
			/// Empty means not yet computed, so a machine that reports no serial queries WMI again
			/// on every call.
			/// </summary>
			private static string fingerPrint = string.Empty;
			public static string Value()
			{
				if (string.IsNullOrEmpty(fingerPrint))
				{
					SelectQuery sq = new SelectQuery("select * from Win32_Bios");
					ManagementObjectSearcher query = new ManagementObjectSearcher(sq);
					// If several BIOS objects report a serial, the last one wins.
					foreach (ManagementObject mo in query.Get())
					{
						string serial = mo["SerialNumber"] as string;
						if (serial != null) fingerPrint = GetHash(serial.Trim());
					}
				}
				return fingerPrint;
			}

			/// <summary>
			/// Hashes the ASCII bytes of the serial, where ASCIIEncoding turns non-ASCII characters
			/// into '?'.
			/// </summary>
			private static string GetHash(string s)
			{
				MD5 sec = new MD5CryptoServiceProvider();
				ASCIIEncoding enc = new ASCIIEncoding();
				byte[] bt = enc.GetBytes(s);
				return GetHexString(sec.ComputeHash(bt));
			}

			/// <summary>
			/// Writes uppercase hex with a dash after every second byte. The 16 MD5 bytes give 8
			/// groups of four digits and 7 dashes, 39 characters in all.
			/// </summary>
			private static string GetHexString(byte[] bt)
			{
				string s = string.Empty;
				for (int i = 0; i < bt.Length; i++)
				{
					byte b = bt[i];
					int n, n1, n2;
					n = (int)b;
					n1 = n & 15;
					n2 = (n >> 4) & 15;
					if (n2 > 9) s += ((char)(n2 - 10 + (int)'A')).ToString();
					else s += n2.ToString();
					if (n1 > 9) s += ((char)(n1 - 10 + (int)'A')).ToString();
					else s += n1.ToString();
					if ((i + 1) != bt.Length && (i + 1) % 2 == 0) s += "-";
				}
				return s;
			}

			#region Original Device ID Getting Code
			//Return a hardware identifier
			private static string identifier(string wmiClass, string wmiProperty, string wmiMustBeTrue)
			{
				// Returns the property of the first instance whose flag property reads "True". A
				// failed property read is swallowed and the loop moves on.
				string result = "";
				System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
				System.Management.ManagementObjectCollection moc = mc.GetInstances();
				foreach (System.Management.ManagementObject mo in moc)
				{
					//Only get the first one
					if (mo[wmiMustBeTrue].ToString() == "True" && result == "")
					{
						try
						{
							//Add the value to the string
							result = mo[wmiProperty].ToString();
							break;
						}
						catch
						{
						}
					}
				}
				return result;
			}
			//Return a hardware identifier
			private static string identifier(string wmiClass, string wmiProperty)
			{
				string result = "";
				System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
				System.Management.ManagementObjectCollection moc = mc.GetInstances();
				foreach (System.Management.ManagementObject mo in moc)
				{
					//Only get the first one
					if (result == "")
					{
						try
						{
							// A null property on the first instance ends the search at once with
							// an empty string.
							if (mo[wmiProperty] == null)
								return "";
							//Add the value to the string
							result = mo[wmiProperty].ToString();
							break;
						}
						catch
						{
						}
					}
				}
				return result;
			}
			//Return a hardware identifier
			private static string cpuId()
			{
				//Uses first CPU identifier available in order of preference
				//Don't get all identifiers, as it is very time consuming
				string retVal = identifier("Win32_Processor", "ProcessorId");
				// Runs the same ProcessorId query a second time, then falls back to Name and then
				// Manufacturer, and in those fallback cases appends MaxClockSpeed.
				if (retVal == "")
				{
					retVal = identifier("Win32_Processor", "ProcessorId");
					if (retVal == "") //If no ProcessorId, use Name
					{
						retVal = identifier("Win32_Processor", "Name");
						if (retVal == "") //If no Name, use Manufacturer
						{
							retVal = identifier("Win32_Processor", "Manufacturer");
						}
						//Add clock speed for extra security
						retVal += identifier("Win32_Processor", "MaxClockSpeed");
					}
				}
				return retVal;
			}
			//BIOS Identifier
			private static string biosId()
			{
				// Joins six BIOS properties with no separator, and any missing one adds nothing.
				return identifier("Win32_BIOS", "Manufacturer")
					+ identifier("Win32_BIOS", "SMBIOSBIOSVersion")
					+ identifier("Win32_BIOS", "IdentificationCode")
					+ identifier("Win32_BIOS", "SerialNumber")
					+ identifier("Win32_BIOS", "ReleaseDate")
					+ identifier("Win32_BIOS", "Version");
			}
			//Main physical hard drive ID
			private static string diskId()
			{
				return identifier("Win32_DiskDrive", "Model")
				+ identifier("Win32_DiskDrive", "Manufacturer")
				+ identifier("Win32_DiskDrive", "Signature")
				+ identifier("Win32_DiskDrive", "TotalHeads");
			}
			//Motherboard ID
			private static string baseId()
			{
				string motherboardid = identifier("Win32_BaseBoard", "Model")
					+ identifier("Win32_BaseBoard", "Manufacturer")
					+ identifier("Win32_BaseBoard", "SerialNumber");
				return motherboardid;
			}
			//Primary video controller ID
			private static string videoId()
			{
				return identifier("Win32_VideoController", "DriverVersion")
				+ identifier("Win32_VideoController", "Name");
			}
			//First enabled network card ID
			private static string macId()
			{
				// Takes the MAC address of the first adapter with IPEnabled true.
				return identifier("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled");
			}
			#endregion
		}
		#endregion
	}
}

using System;
using System.Net;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;


namespace LorviTro.Int
{
	/// <summary>
	/// Структура, сохраняющая IP-адрес и порт в номерах, с несколькими конструкторами. Метод ToString выводит строку "ip:port" со всеми
	/// перегрузками из класса IP, который является одним из полей структуры.
	/// </summary>
	public struct IPPort : IComparable<IPPort>, IEquatable<IPPort>
	{
		/// <summary>
		/// IP-адрес
		/// </summary>
		public IP IP;

		/// <summary>
		/// Порт
		/// </summary>
		public int Port;

		/// <summary>
		/// Конструктор, принимающий на вход IP-адрес и порт.
		/// </summary>
		/// <param name="ip">IP-адрес</param>
		/// <param name="port">Порт</param>
		public IPPort(IP ip, int port)
		{
			IP = ip;
			Port = port;
		}

		/// <summary>
		/// Конструктор, принимающий на вход IP-адрес и порт.
		/// </summary>
		/// <param name="ip">IP-адрес</param>
		/// <param name="port">Порт</param>
		public IPPort(IPAddress ip, int port)
		{
			IP = new IP(ip);
			Port = port;
		}

		/// <summary>
		/// Конструктор, принимающий на вход IPEndPoint
		/// </summary>
		/// <param name="point">IPEndPoint</param>
		public IPPort(IPEndPoint point)
		{
			IP = new IP(point.Address);
			// When the endpoint's address yields IPNumber 0, the port is dropped as well. This
			// keeps a zero address paired with a zero port, the same as Zero.
			if(IP.IPNumber != 0)
				Port = point.Port;
			else
				Port = 0;
		}

		/// <summary>
		/// Конструктор, принимающий на вход число long, представляющее собой IP-адрес, и порт.
		/// Порядок байтов long, если его проецировать на ip:port:: 01 02 03 04 ff 00 00 00
		/// IP-адрес имеет порядок байтов big-endian, уже в виде long: 04 03 02 01 00 00 00 00.
		/// </summary>
		/// <param name="n">long, представляющий собой IP-адрес</param>
		/// <param name="port">Порт</param>
		public IPPort(long n, int port)
		{
			IP = new IP(n);
			Port = port;
		}

		/// <summary>
		/// Конструктор, принимающий на вход число int, представляющее собой IP-адрес, и порт.
		/// Порядок байтов int, если его проецировать на ip:port:: 01 02 03 04
		/// IP-адрес имеет порядок байтов big-endian, уже в виде int: 04 03 02 01.
		/// </summary>
		/// <param name="n">int, представляющий собой IP-адрес</param>
		/// <param name="port">Порт</param>
		public IPPort(int n, int port)
		{
			IP = new IP(n);
			Port = port;
		}
		
		/// <summary>
		/// Конструктор, принимающий на вход число uint, представляющее собой IP-адрес, и порт.
		/// Порядок байтов uint, если его проецировать на ip:port: 01 02 03 04
		/// IP-адрес имеет порядок байтов big-endian, уже в виде uint: 04 03 02 01.
		/// </summary>
		/// <param name="n">uint, представляющий собой IP-адрес</param>
		/// <param name="port">Порт</param>
		public IPPort(uint n, int port)
		{
			IP = new IP(n);
			Port = port;
		}
		
		/// <summary>
		/// Конструктор, принимающий на вход строку формата X.X.X.X:Y, где X - числа с 0 до 255,
		/// а Y - порт, любое положительное число.
		/// </summary>
		/// <param name="str">Строка формата X.X.X.X:Y</param>
		public IPPort(string str)
		{
			int l = str != null ? str.Length : 0;
			if(l > 6)
				unsafe {
					fixed(char* p = str) {
						IP = new IP(recognize(p, l, false, false, 0, out Port));
					}
				}
			else {
				IP = IP.Zero;
				Port = 0;
			}
		}
		
		/// <summary>
		/// Конструктор, принимающий на вход строку формата (...)X.X.X.X:Port(...), где X - числа с 0 до 255, а Port - порт, любое положительное число,
		/// левая и правая сторона логически отделены от ip:port любыми символами, которые не являются цифрой. Если достигнут конец строки, минуя ip:port, то структура
		/// инициализируется нулевыми значениями. Можно указать порт по умолчанию, используемый, если номер порта, распознанный в строке, нулевой.
		/// </summary>
		/// <param name="str">Строка формата (...)X.X.X.X:Port(...)</param>
		/// <param name="left">Метод распознавания: Слева должен быть либо конец строки, либо заведомо отделяющий символ: не число, не IP-часть или порт.</param>
		/// <param name="right">Метод распознавания: Справа должен быть либо конец строки, либо заведомо отделяющий символ: не число, не IP-часть или порт.</param>
		/// <param name="minPort">Минимально возможный порт</param>
		/// <param name="portDef">Порт по умолчанию, если номер порта, распознанный в строке, нулевой.</param>
		public IPPort(string str, bool left, bool right, int minPort, int portDef)
		{
			int l = str != null ? str.Length : 0;
			if(l > 6)
				unsafe {
					fixed(char* p = str) {
						IP = new IP(recognize(p, l, left, right, minPort, out Port));
						// portDef applies only when an address was found but no port was
						// recognized. A zero address keeps port 0.
						if(IP.IPNumber != 0 && Port == 0)
							Port = portDef;
					}
				}
			else {
				IP = IP.Zero;
				Port = 0;
			}
		}
		
		/// <summary>
		/// Конструктор, принимающий на вход строку формата (...)X.X.X.X:Port(...), где X - числа с 0 до 255, а Port - порт, любое положительное число,
		/// левая и правая сторона логически отделены от ip:port любыми символами, которые не являются цифрой. Если достигнут конец строки, минуя ip:port, то структура
		/// инициализируется нулевыми значениями. Можно указать порт по умолчанию, используемый, если номер порта, распознанный в строке, нулевой.
		/// </summary>
		/// <param name="str">Строка формата (...)X.X.X.X:Port(...)</param>
		/// <param name="i">Индекс в строке, с которого начинается поиск</param>
		/// <param name="l">Длина строки, из которой происходит преобразование</param>
		/// <param name="left">Метод распознавания: Слева должен быть либо конец строки, либо заведомо отделяющий символ: не число, не IP-часть или порт.</param>
		/// <param name="right">Метод распознавания: Справа должен быть либо конец строки, либо заведомо отделяющий символ: не число, не IP-часть или порт.</param>
		/// <param name="minPort">Минимально возможный порт</param>
		/// <param name="portDef">Порт по умолчанию, если номер порта, распознанный в строке, нулевой.</param>
		public unsafe IPPort(string str, int i, int l, bool left, bool right, int minPort, int portDef)
		{
			int sl = str.Length;
			// l == -1 means "to the end of the string". Any other negative length is an error. A
			// length running past the end is clipped, but only when it is over 6; smaller lengths
			// fall to Zero below anyway.
			if(i < 0)
				throw new ArgumentOutOfRangeException("i", (object)i, Errors.NEGATIVE);
			if(l == -1)
				l = sl-i;
			else if(l < 0)
				throw new ArgumentOutOfRangeException("l", (object)l, Errors.MINOR_ONE_NEGATIVE);
			else if(l > 6 && i+l > sl)
				l = sl-i;
			if(l < 7) {
				IP = IP.Zero;
				Port = 0;
				return;
			}

			fixed(char* p = str) {
				// Parsing starts at offset i, and recognize sees only l characters from there.
				this.IP = new IP(recognize(p+i, l, left, right, minPort, out Port));
				if(IP.IPNumber != 0 && Port == 0)
					Port = portDef;
			}
		}
		
		/// <summary>
		/// Конструктор, принимающий на вход строку формата (...)X.X.X.X:Port(...), где X - числа с 0 до 255, а Port - порт, любое положительное число.
		/// Если достигнут конец строки, минуя ip:port, то структура инициализируется нулевыми значениями. Можно указать порт по умолчанию, используемый, если номер порта, распознанный в строке, нулевой.
		/// </summary>
		/// <param name="str">Строка формата (...)X.X.X.X:Port(...)</param>
		/// <param name="i">Индекс в строке, с которого начинается поиск</param>
		/// <param name="l">Длина строки, из которой происходит преобразование</param>
		public IPPort(string str, int i, int l) : this(str, i, l, false, false, 0, 0)
		{
		}

		/// <summary>
		/// Конструктор, принимающий на вход указатель char на строку формата (...)X.X.X.X:Port(...), где X - числа с 0 до 255, а Port - порт, любое положительное число,
		/// левая и правая сторона логически отделены от ip:port любыми символами, которые не являются цифрой. Если достигнут конец строки, минуя ip:port, то структура
		/// инициализируется нулевыми значениями. Можно указать порт по умолчанию, используемый, если номер порта, распознанный в строке, нулевой.
		/// </summary>
		/// <param name="p">Указатель char на строку формата (...)X.X.X.X:Port(...)</param>
		/// <param name="l">Длина строки, из которой происходит преобразование</param>
		/// <param name="left">Метод распознавания: Слева должен быть либо конец строки, либо заведомо отделяющий символ: не число, не IP-часть или порт.</param>
		/// <param name="right">Метод распознавания: Справа должен быть либо конец строки, либо заведомо отделяющий символ: не число, не IP-часть или порт.</param>
		/// <param name="minPort">Минимально возможный порт</param>
		/// <param name="portDef">Порт по умолчанию, если номер порта, распознанный в строке, нулевой.</param>
		public unsafe IPPort(char* p, int l, bool left, bool right, int minPort, int portDef)
		{
			IP = new IP(recognize(p, l, left, right, minPort, out Port));
			if(IP.IPNumber != 0 && Port == 0)
				Port = portDef;
		}
		
		/// <summary>
		/// Конструктор, принимающий на вход указатель char на строку формата (...)X.X.X.X:Port(...), где X - числа с 0 до 255, а Port - порт, любое положительное число.
		/// Если достигнут конец строки, минуя ip:port, то структура инициализируется нулевыми значениями. Можно указать порт по умолчанию, используемый, если номер порта, распознанный в строке, нулевой.
		/// </summary>
		/// <param name="p">Указатель char на строку формата (...)X.X.X.X:Port(...)</param>
		/// <param name="l">Длина строки, из которой происходит преобразование</param>
		public unsafe IPPort(char* p, int l)
		{
			// This overload applies no default port, so a value found without a port keeps Port 0.
			IP = new IP(recognize(p, l, false, false, 0, out Port));
		}

		/// <summary>
		/// Конструктор, принимающий на вход указатель byte на строку формата (...)X.X.X.X:Port(...), где X - числа с 0 до 255, а Port - порт, любое положительное число,
		/// левая и правая сторона логически отделены от ip:port любыми символами, которые не являются цифрой. Если достигнут конец строки, минуя ip:port, то структура
		/// инициализируется нулевыми значениями. Можно указать порт по умолчанию, используемый, если номер порта, распознанный в строке, нулевой.
		/// </summary>
		/// <param name="p">Указатель byte на строку формата (...)X.X.X.X:Port(...)</param>
		/// <param name="l">Длина строки, из которой происходит преобразование</param>
		/// <param name="left">Метод распознавания: Слева должен быть либо конец строки, либо заведомо отделяющий символ: не число, не IP-часть или порт.</param>
		/// <param name="right">Метод распознавания: Справа должен быть либо конец строки, либо заведомо отделяющий символ: не число, не IP-часть или порт.</param>
		/// <param name="minPort">Минимально возможный порт</param>
		/// <param name="portDef">Порт по умолчанию, если номер порта, распознанный в строке, нулевой.</param>
		public unsafe IPPort(byte* p, int l, bool left, bool right, int minPort, int portDef)
		{
			IP = new IP(recognize(p, l, left, right, minPort, out Port));
			if(IP.IPNumber != 0 && Port == 0)
				Port = portDef;
		}
		
		/// <summary>
		/// Конструктор, принимающий на вход указатель byte на строку формата (...)X.X.X.X:Port(...), где X - числа с 0 до 255, а Port - порт, любое положительное число.
		/// Если достигнут конец строки, минуя ip:port, то структура инициализируется нулевыми значениями. Можно указать порт по умолчанию, используемый, если номер порта, распознанный в строке, нулевой.
		/// </summary>
		/// <param name="p">Указатель byte на строку формата (...)X.X.X.X:Port(...)</param>
		/// <param name="l">Длина строки, из которой происходит преобразование</param>
		public unsafe IPPort(byte* p, int l)
		{
			IP = new IP(recognize(p, l, false, false, 0, out Port));
		}
		
		/// <summary>
		/// Свойство, возвращающее true, если структура содержит ненулевые значения.
		/// </summary>
		public bool IsValid
		{
			get
			{
				// Both all-zeros and all-ones addresses are rejected here, and the port must fit
				// 1..65535.
				return IP.IPNumber != 0 && IP.IPNumber != uint.MaxValue && Port > 0 && Port < 65536;
			}
		}
		
		/// <summary>
		/// Свойство, возвращающее истину, если ip представляет собой определенный, способный для соединения.
		/// </summary>
		public bool IsReal
		{
			get
			{
				if(Port < 1 || Port > 65535 || IP.IPNumber < 16777216u || IP.IPNumber > 4294901759u || IP.IPNumber > 167772159u && IP.IPNumber < 184549376u || IP.IPNumber > 3232235519u && IP.IPNumber < 3232301056u || IP.IPNumber > 2130706431u && IP.IPNumber < 2130706688u || IP.IPNumber > 2851995647u && IP.IPNumber < 2852126720u || IP.IPNumber > 2886729727u && IP.IPNumber < 2887778304u)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Свойство, возвращающее этот IP-адрес и порт в виде эксземпляра IPEndPoint для доступа к функциям класса IPEndPoint
		/// </summary>
		public System.Net.IPEndPoint IPEndPoint
		{
			get
			{
				return new System.Net.IPEndPoint(IP.IPAddress, Port);
			}
		}

		/// <summary>
		/// Дополняет указанный указатель строковыми данными, представляющими собой текущий ip-адрес с портом в формате X.X.X.X:Y
		/// </summary>
		/// <param name="pc">char, куда будут записаны данные</param>
		/// <returns>Количество записанных символов</returns>
		public unsafe int FillPointer(char* pc)
		{
			fixed(uint* un = &IP.IPNumber) {
				byte* pu = (byte*)un;
				pu += 3;
				int pos = 0;
				// Octets are written from the highest byte of IPNumber down to the lowest, so the
				// first octet printed is bits 24-31. This assumes a little-endian layout of the
				// uint in memory.
				int num;
				while(true) {
					num = *pu;
					switch(num / 100) {
						case 1: pc[pos++] = '1'; num -= 100; break;
						case 2: pc[pos++] = '2'; num -= 200; break;
					}
					switch(num / 10) {
						// A zero tens digit is written only when a hundreds digit came before it.
						// For example, 105 prints "105", while 5 prints "5", not "05".
						case 0: if(*pu > 99) pc[pos++] = '0'; break;
						case 1: pc[pos++] = '1'; num -= 10; break;
						case 2: pc[pos++] = '2'; num -= 20; break;
						case 3: pc[pos++] = '3'; num -= 30; break;
						case 4: pc[pos++] = '4'; num -= 40; break;
						case 5: pc[pos++] = '5'; num -= 50; break;
						case 6: pc[pos++] = '6'; num -= 60; break;
						case 7: pc[pos++] = '7'; num -= 70; break;
						case 8: pc[pos++] = '8'; num -= 80; break;
						case 9: pc[pos++] = '9'; num -= 90; break;
					}
					switch(num) {
						case 0: pc[pos++] = '0'; break;
						case 1: pc[pos++] = '1'; break;
						case 2: pc[pos++] = '2'; break;
						case 3: pc[pos++] = '3'; break;
						case 4: pc[pos++] = '4'; break;
						case 5: pc[pos++] = '5'; break;
						case 6: pc[pos++] = '6'; break;
						case 7: pc[pos++] = '7'; break;
						case 8: pc[pos++] = '8'; break;
						case 9: pc[pos++] = '9'; break;
					}
					if(un == (uint*)pu) break;
					pc[pos++] = '.';
					pu--;
				}

				// The ":port" suffix is written only for ports 1 to 65535. For any other value the
				// output is just "a.b.c.d", and the return value counts only those characters.
				if(Port > 0 && Port < 65536) {
					pc[pos++] = ':';
					num = Port;
					// The port is written digit by digit with no leading zeros, so at most 5
					// characters follow the colon. The caller's buffer must hold at least 21
					// characters: 15 for the address, 1 for the colon and 5 for the port.
					if(num >= 10000) {
						*(ushort*)(pc+pos++) = (ushort)(num/10000+48);
						num %= 10000;
						*(ushort*)(pc+pos++) = (ushort)(num/1000+48);
						num %= 1000;
						*(ushort*)(pc+pos++) = (ushort)(num/100+48);
						num %= 100;
						*(ushort*)(pc+pos++) = (ushort)(num/10+48);
						*(ushort*)(pc+pos++) = (ushort)(num%10+48);
					}
					else if(num >= 1000) {
						*(ushort*)(pc+pos++) = (ushort)(num/1000+48);
						num %= 1000;
						*(ushort*)(pc+pos++) = (ushort)(num/100+48);
						num %= 100;
						*(ushort*)(pc+pos++) = (ushort)(num/10+48);
						*(ushort*)(pc+pos++) = (ushort)(num%10+48);
					}
					else if(num >= 100) {
						*(ushort*)(pc+pos++) = (ushort)(num/100+48);
						num %= 100;
						*(ushort*)(pc+pos++) = (ushort)(num/10+48);
						*(ushort*)(pc+pos++) = (ushort)(num%10+48);
					}
					else if(num >= 10) {
						*(ushort*)(pc+pos++) = (ushort)(num/10+48);
						*(ushort*)(pc+pos++) = (ushort)(num%10+48);
					}
					else
						*(ushort*)(pc+pos++) = (ushort)(num+48);
				}
				return pos;
			}
		}
		
		/// <summary>
		/// Дополняет указанный указатель байтовыми данными, представляющими собой текущий ip-адрес с портом в формате X.X.X.X:Y
		/// </summary>
		/// <param name="pc">byte, куда будут записаны данные</param>
		/// <returns>Количество записанных байтов</returns>
		public unsafe int FillPointer(byte* pc)
		{
			fixed(uint* un = &IP.IPNumber) {
				byte* pu = (byte*)un;
				pu += 3;
				int pos = 0;
				int num;
				while(true) {
					num = *pu;
					switch(num / 100) {
						case 1: pc[pos++] = (byte)'1'; num -= 100; break;
						case 2: pc[pos++] = (byte)'2'; num -= 200; break;
					}
					switch(num / 10) {
						case 0: if(*pu > 99) pc[pos++] = (byte)'0'; break;
						case 1: pc[pos++] = (byte)'1'; num -= 10; break;
						case 2: pc[pos++] = (byte)'2'; num -= 20; break;
						case 3: pc[pos++] = (byte)'3'; num -= 30; break;
						case 4: pc[pos++] = (byte)'4'; num -= 40; break;
						case 5: pc[pos++] = (byte)'5'; num -= 50; break;
						case 6: pc[pos++] = (byte)'6'; num -= 60; break;
						case 7: pc[pos++] = (byte)'7'; num -= 70; break;
						case 8: pc[pos++] = (byte)'8'; num -= 80; break;
						case 9: pc[pos++] = (byte)'9'; num -= 90; break;
					}
					switch(num) {
						case 0: pc[pos++] = (byte)'0'; break;
						case 1: pc[pos++] = (byte)'1'; break;
						case 2: pc[pos++] = (byte)'2'; break;
						case 3: pc[pos++] = (byte)'3'; break;
						case 4: pc[pos++] = (byte)'4'; break;
						case 5: pc[pos++] = (byte)'5'; break;
						case 6: pc[pos++] = (byte)'6'; break;
						case 7: pc[pos++] = (byte)'7'; break;
						case 8: pc[pos++] = (byte)'8'; break;
						case 9: pc[pos++] = (byte)'9'; break;
					}
					if(un == (uint*)pu) break;
					pc[pos++] = (byte)'.';
					pu--;
				}

				if(Port > 0 && Port < 65536) {
					pc[pos++] = (byte)':';
					num = Port;
					if(num >= 10000) {
						pc[pos++] = (byte)(num/10000+48);
						num %= 10000;
						pc[pos++] = (byte)(num/1000+48);
						num %= 1000;
						pc[pos++] = (byte)(num/100+48);
						num %= 100;
						pc[pos++] = (byte)(num/10+48);
						pc[pos++] = (byte)(num%10+48);
					}
					else if(num >= 1000) {
						pc[pos++] = (byte)(num/1000+48);
						num %= 1000;
						pc[pos++] = (byte)(num/100+48);
						num %= 100;
						pc[pos++] = (byte)(num/10+48);
						pc[pos++] = (byte)(num%10+48);
					}
					else if(num >= 100) {
						pc[pos++] = (byte)(num/100+48);
						num %= 100;
						pc[pos++] = (byte)(num/10+48);
						pc[pos++] = (byte)(num%10+48);
					}
					else if(num >= 10) {
						pc[pos++] = (byte)(num/10+48);
						pc[pos++] = (byte)(num%10+48);
					}
					else
						pc[pos++] = (byte)(num+48);
				}
				return pos;
			}
		}
		
		/// <summary>
		/// Сравнивает два объекта на равенство друг с другом; тип распознается автоматически.
		/// </summary>
		/// <param name="obj">объект, который будет сравниваться с этим IP</param>
		/// <returns>True, если объект является IP, обладающим таким же адресом и портом, что и этот IP, иначе false</returns>
		public override bool Equals(Object obj)
		{
			if(obj is IPPort) {
				IPPort ob = (IPPort)obj;
				return ob.IP.IPNumber == IP.IPNumber && ob.Port == Port;
			}
			return false;
		}
		
		/// <summary>
		/// Вычисляет хэш из этого ip-адреса
		/// </summary>
		public override int GetHashCode()
		{
			// The port is shifted into the high half so that the same address with different ports
			// usually hashes differently. The shift binds before the XOR.
			return (int)IP.IPNumber^Port<<16;
		}
		
		public static bool operator == (IPPort a, IPPort b)
		{
			return a.IP.IPNumber == b.IP.IPNumber && a.Port == b.Port;
		}
		
		public static bool operator != (IPPort a, IPPort b)
		{
			return a.IP.IPNumber != b.IP.IPNumber || a.Port != b.Port;
		}
		public static bool operator > (IPPort a, IPPort b)
		{
			// Ordering is by address first and port second, the same as CompareTo.
			return a.IP.IPNumber > b.IP.IPNumber || a.IP.IPNumber == b.IP.IPNumber && a.Port > b.Port;
		}
		public static bool operator < (IPPort a, IPPort b)
		{
			return a.IP.IPNumber < b.IP.IPNumber || a.IP.IPNumber == b.IP.IPNumber && a.Port < b.Port;
		}
		public static bool operator >= (IPPort a, IPPort b)
		{
			return a.IP.IPNumber > b.IP.IPNumber || a.IP.IPNumber == b.IP.IPNumber && a.Port >= b.Port;
		}
		public static bool operator <= (IPPort a, IPPort b)
		{
			return a.IP.IPNumber < b.IP.IPNumber || a.IP.IPNumber == b.IP.IPNumber && a.Port <= b.Port;
		}

		/// <summary>
		/// Перегрузка неявного преобразования.
		/// </summary>
		/// <param name="obj">Объект IPEndPoint</param>
		public static implicit operator IPPort(IPEndPoint obj)
		{
			return new IPPort(obj);
		}

		/// <summary>
		/// Перегрузка неявного преобразования.
		/// </summary>
		/// <param name="obj">Строка, написанная так, как написано в конструкторе IPPort(string str)</param>
		public static implicit operator IPPort(string obj)
		{
			return new IPPort(obj);
		}

		/// <summary>
		/// Перегрузка неявного преобразования.
		/// </summary>
		/// <param name="p">Объект класса IPPort</param>
		/// <returns>Строковое представление IPPort</returns>
		public static implicit operator string(IPPort p)
		{
			return p.ToString();
		}
		
		/// <summary>
		/// Перегрузка неявного преобразования
		/// </summary>
		/// <param name="p">IPPort</param>
		/// <returns>IPEndPoint</returns>
		public static implicit operator IPEndPoint(IPPort p)
		{
			return p.IPEndPoint;
		}
		
		/// <summary>
		/// Returns the address with octet 1 in bits 24-31, or 0 when nothing was found. The port
		/// comes out through the port parameter and stays 0 if none was recognized. minPort is the
		/// lowest accepted port; a smaller port is ignored.
		/// </summary>
		static private unsafe uint recognize(char* p, int l, bool left, bool right, int minPort, out int port)
		{
			PChar pv = new PChar(p, l, true, true);
			port = 0;
			if(pv.Length < 7)
				return 0;

			PChar rit;
			uint u = 0;
			byte* pu = (byte*)&u;
			int i = 3;
			int num;
			int n;
			// In strict mode the text must begin with the four octets. Each of the first three
			// must be 1-3 digits followed by a dot; anything else returns 0.
			if(!right && !left) {
				while(true) {
					rit = pv.Foward('.', false);
					if(i == 0)
						break;
					if(pv.Length == 0 || rit.Length == 0 || rit.Length >= 4)
						return 0;
					for(l = 0; l != rit.Length && rit.Pointer[l] <= '9' && rit.Pointer[l] >= '0'; l++)
						;
					if(rit.Length != l)
						return 0;
					num = StrToNum.StrToPositiveInt(rit.Pointer, l, 0, 255);
					if(num == -1)
						return 0;
					pu[i--] = (byte)num;
				}

				if(rit.Length == 0)
					return 0;
				// The last octet may be followed by other text. Only its leading digits, 1 to 3 of
				// them, are taken.
				for(l = 0; l != 4 && l != rit.Length && rit.Pointer[l] <= '9' && rit.Pointer[l] >= '0'; l++)
					;
				if(l == 0 || l == 4)
					return 0;
				num = StrToNum.StrToPositiveInt(rit.Pointer, l, 0, 255);
				if(num == -1)
					return 0;
				pu[0] = (byte)num;
				// After the address, separators (NUL, tab, space, U+0085, U+00A0) and a single ':'
				// are skipped before the port digits. A second ':' ends the search without a port.
				// Any other character also ends it, and the address is still returned.
				if((rit.Length -= l) > 1) {
					rit.Pointer += l;
					while(true) {
						switch(*rit.Pointer) {
							case '\0':
							case '\t':
							case ' ':
							case '\u0085':
							case '\u00A0':
								break;

							case ':':
								if(right)
									return u;
								right = true;
								break;

							case '0':
							case '1':
							case '2':
							case '3':
							case '4':
							case '5':
							case '6':
							case '7':
							case '8':
							case '9':
								// At most 5 port digits are read. A run of 6 or more gives no port
								// but still returns the address.
								for(l = 1; l != rit.Length && l != 6 && rit.Pointer[l] <= '9' && rit.Pointer[l] >= '0'; l++)
									;
								if(l != 6) {
									num = StrToNum.StrToPositiveInt(rit.Pointer, l, minPort, 65535);
									if(num != -1)
										port = num;
								}
								return u;

							default: return u;
						}
						if((rit.Length -= 1) == 0)
							return u;
						rit.Pointer += 1;
					}
				}
				return u;
			}

			// In loose mode the address may sit anywhere in the text. p marks the start of the
			// trimmed text so that the text before the address can be searched for a port.
			p = pv.Pointer;
			n = 0;
			while(true) {
				rit = pv.Foward('.', true);
				if(i == 0) {
					if(rit.Length == 0)
						break;
					for(l = 0; l != rit.Length && rit.Pointer[l] <= '9' && rit.Pointer[l] >= '0'; l++)
						;
					if(l != 0) {
						if(l < 13) {
							num = StrToNum.StrToPositiveInt(rit.Pointer, l, 0, 255);
							if(num != -1) {
								pu[0] = (byte)num;
								if(right) {
									if(pv.Length != 0)
										pv.Pointer += pv.Length;
									else
										pv.Pointer = rit.Pointer + rit.Length;
									rit.Pointer += ++l;
									rit.Length = (int)(pv.Pointer - rit.Pointer);
									if(rit.Length > 0) {
										// The usual case is the address immediately followed by
										// ":digits", which is taken as the port.
										if(rit.Pointer[-1] == ':' && rit.Pointer[0] <= '9' && rit.Pointer[0] >= '0') {
											for(l = 1; l != rit.Length && l != 13 && rit.Pointer[l] <= '9' && rit.Pointer[l] >= '0'; l++)
												;
											if(l != 13) {
												num = StrToNum.StrToPositiveInt(rit.Pointer, l, minPort, 65535);
												if(num != -1)
													port = num;
											}
											return u;
										}
										// Otherwise the text after the address is searched for the
										// first standalone number in minPort..65535. Numbers next
										// to a dot, or followed by a dot and then a letter or
										// digit, are skipped as parts of other dotted names.
										while(true) {
											pv = rit.FowardNumber(true);
											if(pv.Length == 0 || pv.Length >= 13)
												break;
											if(pv.Pointer[-1] == '.')
												continue;
											if(rit.Length > 1 && rit.Pointer[-1] == '.' && (rit.Pointer[0] <= '9' && rit.Pointer[0] >= '0' || rit.Pointer[0] >= 'a' && rit.Pointer[0] <= 'z' || rit.Pointer[0] >= 'A' && rit.Pointer[0] <= 'Z'))
												continue;
											num = StrToNum.StrToPositiveInt(pv.Pointer, pv.Length, minPort, int.MaxValue);
											if(num > 65535)
												break;
											if(num != -1) {
												port = num;
												return u;
											}
										}
									}
								}
								// n is the length of the text before the address, set only in left
								// mode. If no port was found on the right, that text is searched
								// backwards for a port number.
								if(n != 0) {
									rit.Pointer = p;
									rit.Length = n;
									while(true) {
										pv = rit.BackwardNumber(true);
										if(pv.Length == 0 || pv.Length >= 13)
											return u;
										if(pv.Pointer[pv.Length] == '.') {
											char r = pv.Pointer[pv.Length+1];
											if(r <= '9' && r >= '0' || r >= 'a' && r <= 'z' || r >= 'A' && r <= 'Z')
												continue;
										}
										else if(rit.Length != 0 && rit.Pointer[rit.Length] == '.')
											continue;
										num = StrToNum.StrToPositiveInt(pv.Pointer, pv.Length, minPort, int.MaxValue);
										if(num > 65535)
											return u;
										if(num != -1) {
											port = num;
											return u;
										}
									}
								}
								return u;
							}
						}
						// The fourth group started with a non-number. The search resumes after the
						// digits consumed, and stops once 6 or fewer characters remain, too few
						// for another address.
						rit.Pointer += l;
						pv.Length += (int)(pv.Pointer - rit.Pointer);
						if(pv.Length <= 6)
							break;
						pv.Pointer = rit.Pointer;
						i = 3;
						u = 0;
						continue;
					}
					// A fourth dotted group that starts with no digit restarts the search. The
					// collected octets in u are cleared.
					i = 3;
					u = 0;
					if(rit.Length == 1) {
						if(pv.Length >= 7)
							continue;
						return 0;
					}
					rit.Length -= 1;
					rit.Pointer += 1;
				}
				else if(i != 3) {
					if(pv.Length == 0)
						return 0;
					if(rit.Length < 13) {
						// For middle octets, the group between dots must be all digits and 0..255.
						// Otherwise the search restarts, using any trailing digits as a new first
						// octet.
						for(l = rit.Length-1; l != -1 && rit.Pointer[l] <= '9' && rit.Pointer[l] >= '0'; l--)
							;
						if(l == -1) {
							num = StrToNum.StrToPositiveInt(rit.Pointer, rit.Length, 0, 255);
							if(num != -1) {
								pu[i--] = (byte)num;
								continue;
							}
						}
						if(l == -1 || ++l == rit.Length) {
							if(pv.Length < 7)
								return 0;
							i = 3;
							u = 0;
							continue;
						}
						rit.Length -= l;
						rit.Pointer += l;
					}
					i = 3;
					u = 0;
				}

				// At least 5 characters must remain for the three dots and three more octets after
				// the first octet.
				if(pv.Length < 5)
					return 0;
				for(l = rit.Length-1; l != -1 && rit.Pointer[l] <= '9' && rit.Pointer[l] >= '0'; l--)
					;
				if(++l == rit.Length)
					continue;
				if(l != 0) {
					rit.Pointer += l;
					rit.Length -= l;
				}
				if(rit.Length >= 13)
					continue;
				num = StrToNum.StrToPositiveInt(rit.Pointer, rit.Length, 0, 255);
				if(num == -1)
					continue;
				pu[i--] = (byte)num;
				// Records where the text before the first octet ends, excluding one separator
				// character, for the backward port search.
				if(left) {
					if(rit.Pointer == p)
						n = 0;
					else
						n = (int)(rit.Pointer-p)-1;
				}
			}
			
			return 0;
		}
		
		static private unsafe uint recognize(byte* p, int l, bool left, bool right, int minPort, out int port)
		{
			// This is the same parser over single-byte text. Bytes 48-57 are '0'-'9', 46 is '.'
			// and 58 is ':'.
			PByte pv = new PByte(p, l, true, true, true);
			port = 0;
			if(pv.Length < 7)
				return 0;

			PByte rit;
			uint u = 0;
			byte* pu = (byte*)&u;
			int i = 3;
			int num;
			int n;
			if(!right && !left) {
				while(true) {
					rit = pv.Foward((byte)'.', false);
					if(i == 0)
						break;
					if(pv.Length == 0 || rit.Length == 0 || rit.Length >= 4)
						return 0;
					for(l = 0; l != rit.Length && rit.Pointer[l] < 58 && rit.Pointer[l] > 47; l++)
						;
					if(rit.Length != l)
						return 0;
					num = StrToNum.StrToPositiveInt(rit.Pointer, l, 0, 255);
					if(num == -1)
						return 0;
					pu[i--] = (byte)num;
				}

				if(rit.Length == 0)
					return 0;
				for(l = 0; l != 4 && l != rit.Length && rit.Pointer[l] < 58 && rit.Pointer[l] > 47; l++)
					;
				if(l == 0 || l == 4)
					return 0;
				num = StrToNum.StrToPositiveInt(rit.Pointer, l, 0, 255);
				if(num == -1)
					return 0;
				pu[0] = (byte)num;
				if((rit.Length -= l) > 1) {
					rit.Pointer += l;
					while(true) {
						switch(*rit.Pointer) {
							// The byte parser treats 0xa0 as a separator, but not U+0085.
							case 0x00:
							case 0x09:
							case 0x20:
							case 0xa0:
								break;
								
							case (byte)':':
								if(right)
									return u;
								right = true;
								break;

							case (byte)'0':
							case (byte)'1':
							case (byte)'2':
							case (byte)'3':
							case (byte)'4':
							case (byte)'5':
							case (byte)'6':
							case (byte)'7':
							case (byte)'8':
							case (byte)'9':
								for(l = 1; l != rit.Length && l != 6 && rit.Pointer[l] < 58 && rit.Pointer[l] > 47; l++)
									;
								if(l != 6) {
									num = StrToNum.StrToPositiveInt(rit.Pointer, l, minPort, 65535);
									if(num != -1)
										port = num;
								}
								return u;

							default: return u;
						}
						if((rit.Length -= 1) == 0)
							return u;
						rit.Pointer += 1;
					}
				}
				return u;
			}

			p = pv.Pointer;
			n = 0;
			while(true) {
				rit = pv.Foward((byte)'.', true);
				if(i == 0) {
					if(rit.Length == 0)
						break;
					for(l = 0; l != rit.Length && rit.Pointer[l] < 58 && rit.Pointer[l] > 47; l++)
						;
					if(l != 0) {
						if(l < 13) {
							num = StrToNum.StrToPositiveInt(rit.Pointer, l, 0, 255);
							if(num != -1) {
								pu[0] = (byte)num;
								if(right) {
									if(pv.Length != 0)
										pv.Pointer += pv.Length;
									else
										pv.Pointer = rit.Pointer + rit.Length;
									rit.Pointer += ++l;
									rit.Length = (int)(pv.Pointer - rit.Pointer);
									if(rit.Length > 0) {
										if(rit.Pointer[-1] == 58 && rit.Pointer[0] < 58 && rit.Pointer[0] > 47) {
											for(l = 1; l != rit.Length && l != 13 && rit.Pointer[l] < 58 && rit.Pointer[l] > 47; l++)
												;
											if(l != 13) {
												num = StrToNum.StrToPositiveInt(rit.Pointer, l, minPort, 65535);
												if(num != -1)
													port = num;
											}
											return u;
										}
										while(true) {
											pv = rit.FowardNumber(true);
											if(pv.Length == 0 || pv.Length >= 13)
												break;
											if(pv.Pointer[-1] == 46)
												continue;
											if(rit.Length > 1 && rit.Pointer[-1] == 46 && (rit.Pointer[0] < 58 && rit.Pointer[0] > 47 || rit.Pointer[0] > 96 && rit.Pointer[0] < 123 || rit.Pointer[0] > 64 && rit.Pointer[0] < 91))
												continue;
											num = StrToNum.StrToPositiveInt(pv.Pointer, pv.Length, minPort, int.MaxValue);
											if(num > 65535)
												break;
											if(num != -1) {
												port = num;
												return u;
											}
										}
									}
								}
								if(n != 0) {
									rit.Pointer = p;
									rit.Length = n;
									while(true) {
										pv = rit.BackwardNumber(true);
										if(pv.Length == 0 || pv.Length >= 13)
											return u;
										if(pv.Pointer[pv.Length] == 46) {
											byte r = pv.Pointer[pv.Length+1];
											if(r < 58 && r > 47 || r > 96 && r < 123 || r > 64 && r < 91)
												continue;
										}
										else if(rit.Length != 0 && rit.Pointer[rit.Length] == 46)
											continue;
										num = StrToNum.StrToPositiveInt(pv.Pointer, pv.Length, minPort, int.MaxValue);
										if(num > 65535)
											return u;
										if(num != -1) {
											port = num;
											return u;
										}
									}
								}
								return u;
							}
						}
						rit.Pointer += l;
						pv.Length += (int)(pv.Pointer - rit.Pointer);
						if(pv.Length <= 6)
							break;
						pv.Pointer = rit.Pointer;
						i = 3;
						u = 0;
						continue;
					}
					i = 3;
					u = 0;
					if(rit.Length == 1) {
						if(pv.Length >= 7)
							continue;
						return 0;
					}
					rit.Length -= 1;
					rit.Pointer += 1;
				}
				else if(i != 3) {
					if(pv.Length == 0)
						return 0;
					if(rit.Length < 13) {
						for(l = rit.Length-1; l != -1 && rit.Pointer[l] < 58 && rit.Pointer[l] > 47; l--)
							;
						if(l == -1) {
							num = StrToNum.StrToPositiveInt(rit.Pointer, rit.Length, 0, 255);
							if(num != -1) {
								pu[i--] = (byte)num;
								continue;
							}
						}
						if(l == -1 || ++l == rit.Length) {
							if(pv.Length < 7)
								return 0;
							i = 3;
							u = 0;
							continue;
						}
						rit.Length -= l;
						rit.Pointer += l;
					}
					i = 3;
					u = 0;
				}

				if(pv.Length < 5)
					return 0;
				for(l = rit.Length-1; l != -1 && rit.Pointer[l] < 58 && rit.Pointer[l] > 47; l--)
					;
				if(++l == rit.Length)
					continue;
				if(l != 0) {
					rit.Pointer += l;
					rit.Length -= l;
				}
				if(rit.Length >= 13)
					continue;
				num = StrToNum.StrToPositiveInt(rit.Pointer, rit.Length, 0, 255);
				if(num == -1)
					continue;
				pu[i--] = (byte)num;
				if(left) {
					if(rit.Pointer == p)
						n = 0;
					else
						n = (int)(rit.Pointer-p)-1;
				}
			}
			
			return 0;
		}
		
		public int CompareTo(IPPort b)
		{
			if(IP.IPNumber < b.IP.IPNumber)
				return -1;
			else if(IP.IPNumber > b.IP.IPNumber)
				return 1;
			else if(Port < b.Port)
				return -1;
			else if(Port > b.Port)
				return 1;
			else
				return 0;
		}
		
		// methods of the interface IEquatable<IPPort>
		public bool Equals(IPPort b)
		{
			return b.IP.IPNumber == IP.IPNumber && b.Port == Port;
		}
		
		/// <summary>
		/// All fields are zero: address 0 and port 0, which IsValid and IsReal both reject.
		/// </summary>
		public static readonly IPPort Zero = new IPPort();
	}
}

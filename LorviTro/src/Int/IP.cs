/*
 * Holds an IPv4 address as one unsigned 32-bit number, with the first octet in byte offset 3,
 * which is the most significant byte on little-endian hardware. That layout lets equality,
 * ordering and the range tests in IsReal work as plain integer compares. Values come from
 * IPAddress, integers or text. Text goes through one of two recognize routines, one for UTF-16
 * chars and one for single bytes, which fill the bytes of a local uint from offset 3 down to 0 and
 * return 0 when no address is found. FillPointer reads the same offsets in the same order to write
 * dotted decimal back out. Conversion operators link the struct to IPAddress, strings and
 * integers.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Concurrent;

using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;
using LorviTro.Int;

namespace LorviTro.Int
{
    /// <summary>
    /// Integer 32 Bit
    /// </summary>
    public struct IP : IComparable<IP>, IEquatable<IP>
    {
        /// <summary>
        /// All-zero default, which is 0.0.0.0. It is also the value produced by failed parses,
        /// out-of-range longs and non-IPv4 addresses, so it cannot be told apart from them.
        /// </summary>
        public static readonly IP Zero = new IP();

        /// <summary>
        /// Integer Representation
        /// </summary>
        public uint IPNumber;


        /// <summary>
        /// New Integer IP
        /// </summary>
        public IP(System.Net.IPAddress ip)
        {
            // Only IPv4 addresses are taken; any other family, such as IPv6, leaves the number at
            // 0. The Address value goes through Mem.Numerics.Invert before it is stored, and the
            // IPAddress property uses the same call when building an IPAddress back.
            if (ip.AddressFamily == AddressFamily.InterNetwork)
                this.IPNumber = Mem.Numerics.Invert((uint)ip.Address);
            else
                this.IPNumber = 0;
        }


        /// <summary>
        /// New Integer IP
        /// </summary>
        public IP(long n)
        {
            // 0 - 4,294,967,295 = 0xFFFFFFFF
            if (n > 0 && n <= 4294967295)
                this.IPNumber = (uint)n;
            else
                this.IPNumber = 0;
        }


        /// <summary>
        /// New Integer IP
        /// </summary>
        public IP(int n)
        {
            this.IPNumber = (uint)n;
        }


        /// <summary>
        /// New Integer IP
        /// </summary>
        public IP(uint n)
        {
            this.IPNumber = n;
        }


        /// <summary>
        /// Convert a String to IP
        /// </summary>
        public unsafe IP(string str, bool strict)
        {
            int ln = (str != null) ? str.Length : 0;
            if (ln > 6)
            {
                // The string is pinned so recognize can walk it by pointer. strict chooses between
                // the part-by-part check and the scan for an address embedded in other text.
                fixed (char* p = str)
                    this.IPNumber = recognize(p, ln, strict);
            }
            else
                this.IPNumber = 0;
        }


        /// <summary>
        /// Convert a String to IP
        /// </summary>
        public unsafe IP(string str, int i, int l, bool strict)
        {
            // str must not be null. i is the start index and l the count, where -1 means up to the
            // end of the string.
            int s = str.Length;

            //Validação
            if (i < 0)
                throw new ArgumentOutOfRangeException("i", i, Errors.NEGATIVE);

            // A count under seven cannot hold an address, so here it matters only when it is the
            // -1 marker.
            if (l < 7)
            {
                if (l == -1)
                {
                    // Example: a string of length 20 with i = 5 gives l = 15. If i lies past the
                    // end, l turns negative and the result is also 0.
                    l = s - i;
                    if (l <= 6)
                    {
                        this.IPNumber = 0;
                        return;
                    }
                }
                else if (l < 0)
                {
                    // Any other negative count is an error, while a count from 0 to 6 just yields
                    // 0.
                    throw new ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE_NEGATIVE);
                }
                else
                {
                    this.IPNumber = 0;
                    return;
                }
            }
            else if (i + l > s)
            {
                // A range running past the end is clipped rather than rejected: s = 10, i = 2, l =
                // 12 becomes l = 8, which is still long enough to parse.
                l = s - i;
                if (l < 7)
                {
                    this.IPNumber = 0;
                    return;
                }
            }

            // Pins str and starts recognition at character i, using the clipped length.
            fixed (char* p = str)
                this.IPNumber = recognize(p + i, l, strict);
        }


        /// <summary>
        /// Convert String [c/a] to IP
        /// </summary>
        public unsafe IP(char* p, int l, bool strict)
        {
            // p must point at l readable characters.
            this.IPNumber = recognize(p, l, strict);
        }


        /// <summary>
        /// Convert String [c/a] to IP
        /// </summary>
        public unsafe IP(byte* p, int l, bool strict)
        {
            // Same as the char overload, but over single-byte text, handled by the byte recognize.
            this.IPNumber = recognize(p, l, strict);
        }


        /// <summary>
        /// Valid IP is [!= 0.0.0.0] & [!= 255.255.255.255]
        /// </summary>
        public bool IsValid
        {
            // Every failed parse also produces 0, so this is the check to use after building an IP
            // from text. It also excludes 255.255.255.255.
            get { return (this.IPNumber != 0 && this.IPNumber != uint.MaxValue); }
        }


        /// <summary>
        /// Real IP
        /// </summary>
        public bool IsReal
        {
            get
            {
                if (this.IPNumber < 16777216 // 0.*.*.*
                    || this.IPNumber > 4294901759 // 255.255.*.*
                    || (this.IPNumber > 167772159 && this.IPNumber < 184549376) // 10.*.*.*
                    || (this.IPNumber > 3232235519 && this.IPNumber < 3232301056) // 192.168.*.*
                    || (this.IPNumber > 2130706431 && this.IPNumber < 2130706688) // 127.0.0.*
                    || (this.IPNumber > 2851995647 && this.IPNumber < 2852126720) // 169.254.*.*
                    || (this.IPNumber > 2886729727 && this.IPNumber < 2887778304)) // 172.16.0.0 - 172.31.255.255
                    return false;
                return true;
            }
        }


        /// <summary>
        /// Valor em Bytes
        /// </summary>
        public byte[] Bytes
        {
            get { return Mem.Numerics.BytesInv(this.IPNumber); }
        }


        /// <summary>
        /// IPAddress C# representation
        /// </summary>
        public System.Net.IPAddress IPAddress
        {
            // The stored uint goes through Invert and widens to the long IPAddress constructor,
            // mirroring the constructor that takes an IPAddress.
            get { return new System.Net.IPAddress(Mem.Numerics.Invert(this.IPNumber)); }
        }


        /// <summary>
        /// Object equals
        /// </summary>
        public override bool Equals(object obj)
        {
            // Null and boxed values of any other type compare unequal.
            return (obj is IP && ((IP)obj).IPNumber == this.IPNumber);
        }


        /// <summary>
        /// Objects equals
        /// </summary>
        public bool Equals(IP b)
        {
            return b.IPNumber == this.IPNumber;
        }


        /// <summary>
        /// Object hash code
        /// </summary>
        public override int GetHashCode()
        {
            // The number's bits, read as an int, serve as the hash, so equal addresses always hash
            // alike and distinct addresses never share a hash.
            return (int)this.IPNumber;
        }


        /// <summary>
        /// Object equal
        /// </summary>
        public static bool operator ==(IP a, IP b)
        {
            return a.IPNumber == b.IPNumber;
        }


        /// <summary>
        /// Object diferent
        /// </summary>
        public static bool operator !=(IP a, IP b)
        {
            return a.IPNumber != b.IPNumber;
        }


        /// <summary>
        /// Object bigger
        /// </summary>
        public static bool operator >(IP a, IP b)
        {
            return a.IPNumber > b.IPNumber;
        }


        /// <summary>
        /// Object smaller
        /// </summary>
        public static bool operator <(IP a, IP b)
        {
            return a.IPNumber < b.IPNumber;
        }


        /// <summary>
        /// Object bigger or equal
        /// </summary>
        public static bool operator >=(IP a, IP b)
        {
            return a.IPNumber >= b.IPNumber;
        }


        /// <summary>
        /// Object smaller or equal
        /// </summary>
        public static bool operator <=(IP a, IP b)
        {
            return a.IPNumber <= b.IPNumber;
        }


        /// <summary>
        /// Implicit IPAddress to IP
        /// </summary>
        public static implicit operator IP(System.Net.IPAddress obj)
        {
            // A non-IPv4 address converts to Zero instead of failing.
            return new IP(obj);
        }


        /// <summary>
        /// Implicit String to IP
        /// </summary>
        public static implicit operator IP(string obj)
        {
            // Text converts with strict checking. Text that does not parse gives Zero with no
            // exception, so check IsValid afterwards.
            return new IP(obj, true);
        }


        /// <summary>
        /// Implicit UINT to IP
        /// </summary>
        public static implicit operator IP(uint obj)
        {
            return new IP(obj);
        }


        /// <summary>
        /// Implicit LONG to IP
        /// </summary>
        public static implicit operator IP(long obj)
        {
            // Goes through the range-checked long constructor: values below 1 or above 4294967295
            // become Zero, so 4294967296 gives 0.0.0.0.
            return new IP(obj);
        }


        /// <summary>
        /// Implicit IP to String
        /// </summary>
        public static implicit operator string(IP ip)
        {
            return ip.ToString();
        }


        /// <summary>
        /// Explicit IP to UINT
        /// </summary>
        public static explicit operator uint(IP ip)
        {
            return ip.IPNumber;
        }


        /// <summary>
        /// Explicit IP to Long
        /// </summary>
        public static explicit operator long(IP ip)
        {
            return ip.IPNumber;
        }


        /// <summary>
        /// Implicit IP to IPAddress
        /// </summary>
        public static implicit operator System.Net.IPAddress(IP ip)
        {
            return ip.IPAddress;
        }


        /// <summary>
        /// Compare To
        /// </summary>
        public int CompareTo(IP b)
        {
            // Returns -1, 0 or 1 by comparing the raw numbers, the same order as the < and >
            // operators, so sorting orders by first octet, then second, and so on.
            if (b.IPNumber > this.IPNumber)
                return -1;
            else if (b.IPNumber < this.IPNumber)
                return 1;
            return 0;
        }


        /// <summary>
        /// Escreve em pchar
        /// </summary>
        public unsafe int FillPointer(char* pc)
        {
            // The field is pinned because the struct may live inside a movable object while its
            // four bytes are read by address.
            fixed (uint* i = &this.IPNumber)
            {
                // Starts at byte offset 3 and moves down to offset 0. These are the same offsets
                // recognize fills with the first through fourth numbers, so parsed text is written
                // back in its original order.
                byte* pip = ((byte*)i) + 3;

                //Escreve
                int q = 0, z;
                // Each pass writes one octet without leading zeros. pc needs room for up to 15
                // characters, as in 255.255.255.255.
                while (true)
                {
                    z = *pip;
                    // A byte is at most 255, so the hundreds digit can only be 0, 1 or 2. When it
                    // is written, z keeps only the remainder below 100.
                    switch (z / 100)
                    {
                        case 1: pc[q++] = '1'; z -= 100; break;
                        case 2: pc[q++] = '2'; z -= 200; break;
                    }
                    switch (z / 10)
                    {
                        // A zero tens digit is written only after a hundreds digit. Example: 105
                        // gives '1', '0', '5', while 5 gives only '5'.
                        case 0: if ((*pip) > 99) pc[q++] = '0'; break;
                        case 1: pc[q++] = '1'; z -= 10; break;
                        case 2: pc[q++] = '2'; z -= 20; break;
                        case 3: pc[q++] = '3'; z -= 30; break;
                        case 4: pc[q++] = '4'; z -= 40; break;
                        case 5: pc[q++] = '5'; z -= 50; break;
                        case 6: pc[q++] = '6'; z -= 60; break;
                        case 7: pc[q++] = '7'; z -= 70; break;
                        case 8: pc[q++] = '8'; z -= 80; break;
                        case 9: pc[q++] = '9'; z -= 90; break;
                    }
                    // The units digit is always written, so an octet of 0 prints as '0'.
                    switch (z)
                    {
                        case 0: pc[q++] = '0'; break;
                        case 1: pc[q++] = '1'; break;
                        case 2: pc[q++] = '2'; break;
                        case 3: pc[q++] = '3'; break;
                        case 4: pc[q++] = '4'; break;
                        case 5: pc[q++] = '5'; break;
                        case 6: pc[q++] = '6'; break;
                        case 7: pc[q++] = '7'; break;
                        case 8: pc[q++] = '8'; break;
                        case 9: pc[q++] = '9'; break;
                    }

                    //End
                    if (i == pip)
                        break;
                    // Dots go only between octets, because the check above leaves the loop after
                    // offset 0 before a dot is added.
                    pc[q++] = '.';

                    //Next
                    --pip;
                }
                return q;
            }
        }


        /// <summary>
        /// Escreve em pchar
        /// </summary>
        public unsafe int FillPointer(byte* pc)
        {
            // Same walk as the char overload but writing ASCII codes: 48 to 57 are the digits '0'
            // to '9' and 46 is '.'.
            fixed (uint* i = &this.IPNumber)
            {
                byte* pip = ((byte*)i) + 3;

                //Escreve
                int q = 0, z;
                while (true)
                {
                    z = *pip;
                    switch (z / 100)
                    {
                        case 1: pc[q++] = 49; z -= 100; break;
                        case 2: pc[q++] = 50; z -= 200; break;
                    }
                    switch (z / 10)
                    {
                        case 0: if ((*pip) > 99) pc[q++] = 48; break;
                        case 1: pc[q++] = 49; z -= 10; break;
                        case 2: pc[q++] = 50; z -= 20; break;
                        case 3: pc[q++] = 51; z -= 30; break;
                        case 4: pc[q++] = 52; z -= 40; break;
                        case 5: pc[q++] = 53; z -= 50; break;
                        case 6: pc[q++] = 54; z -= 60; break;
                        case 7: pc[q++] = 55; z -= 70; break;
                        case 8: pc[q++] = 56; z -= 80; break;
                        case 9: pc[q++] = 57; z -= 90; break;
                    }
                    switch (z)
                    {
                        case 0: pc[q++] = 48; break;
                        case 1: pc[q++] = 49; break;
                        case 2: pc[q++] = 50; break;
                        case 3: pc[q++] = 51; break;
                        case 4: pc[q++] = 52; break;
                        case 5: pc[q++] = 53; break;
                        case 6: pc[q++] = 54; break;
                        case 7: pc[q++] = 55; break;
                        case 8: pc[q++] = 56; break;
                        case 9: pc[q++] = 57; break;
                    }

                    //End
                    if (i == pip)
                        break;
                    pc[q++] = 46;

                    //Next
                    --pip;
                }
                // Returns the number of bytes written, from 7 to 15.
                return q;
            }
        }


        /// <summary>
        /// Verificar se o pedaco de memoria contem o IP
        /// </summary>
        private static unsafe uint recognize(char* p, int l, bool strict)
        {
            //Existe IP
            var q = new PChar(p, l, true, true);
            // If what the PChar keeps of the input is shorter than seven characters, no address
            // can fit.
            if (q.Length < 7)
                return 0;
            PChar b;
            uint i = 0;
            // c addresses the four bytes of i in memory. Octets go to c[3] down to c[0], so the
            // number is built without shifts, and i stays 0 until something is stored.
            byte* c = (byte*)&i;

            //Recognize
            int n = 3, e;
            // Strict mode reads the text as exactly four dot-separated numbers; any mismatch jumps
            // to NoIP and returns 0.
            if (strict)
            {
                // As used here, each Foward call gives the piece before the next '.' in b and
                // leaves what follows in q. The call made with n at 0 gives the fourth part and
                // leaves the loop.
                while (true)
                {
                    //Stop?
                    b = q.Foward('.', false);
                    // n counts 3, 2, 1 for the first three parts. A middle part needs text still
                    // in q after it, and it must be one to three characters long.
                    if (n == 0)
                        break;

                    //Validar
                    if (q.Length == 0 || b.Length == 0 || b.Length >= 4)
                        goto NoIP;

                    //Numeral
                    e = 0;
                    // Stops at the first non-digit. If e then falls short of b.Length, the part
                    // holds a non-digit and is rejected.
                    while (true)
                    {
                        if (b.Pointer[e] > '9' || b.Pointer[e] < '0')
                            break;

                        if (++e == b.Length)
                            break;
                    }
                    //Incoerente
                    if (b.Length != e)
                        goto NoIP;
                    //Validar < 255
                    e = StrToNum.StrToPositiveInt(b.Pointer, e, 0, 255);
                    // StrToPositiveInt is read as returning -1 outside 0 to 255, so a part such as
                    // 256 fails here.
                    if (e == -1)
                        goto NoIP;

                    //Guardar
                    c[n--] = (byte)e;


                }

                //Last
                if (b.Length == 0)
                    goto NoIP;

                //Numeral
                e = 0;
                // The last part is read from its start and stops at a non-digit, at its end, or at
                // a fourth digit. Only these leading digits are converted.
                while (true)
                {
                    if (b.Pointer[e] > '9' || b.Pointer[e] < '0')
                        break;
                    if (++e == 4)
                        break;
                    if (e == b.Length)
                        break;
                }
                //Incoerent
                switch (e)
                {
                    // e = 0 means the last part has no leading digit, and e = 4 means it has too
                    // many; both fail. Example: '20' gives e = 2, while '1234' gives e = 4.
                    case 0: goto NoIP;
                    case 4: goto NoIP;
                }
                //Superior 255?
                e = StrToNum.StrToPositiveInt(b.Pointer, e, 0, 255);
                if (e == -1)
                    goto NoIP;

                //Complete
                *c = (byte)e;
                return i;
            }
            // Non-strict mode searches for four dot-separated numbers that may be surrounded by
            // other characters, and restarts the count whenever a piece does not fit. n is the
            // byte to fill next: 3 looks for a first number, 2 and 1 for middle ones, and 0 (the
            // default branch) for the last.
            while (true)
            {
                //Numeral
                b = q.Foward('.', true);
                switch (n)
                {
                    //Find 4 parts
                    case 3: goto FindRet;
                    //Add middle part
                    case 2:
                    case 1:
                        //Out? max = [d-d-d-d]
                        if (q.Length == 0)
                            return 0;
                        // With nothing left in q, the remaining parts cannot follow. A piece of 13
                        // or more characters cannot be a middle octet, so the count restarts and
                        // FindRet looks at its tail as a new first number.
                        if (b.Length >= 13)
                        {
                            n = 3;
                            i = 0;
                            goto FindRet;
                        }
                        //Next non numeral char
                        e = b.Length;
                        // Scans b backwards for a non-digit. e ends at -1 when b is all digits;
                        // otherwise it ends at the last non-digit.
                        while (true)
                        {
                            if ((--e) == -1)
                                break;
                            if (b.Pointer[e] > '9' || b.Pointer[e] < '0')
                                break;
                        }
                        // An all-digit piece within 0 to 255 is stored, and the search moves on to
                        // the next part.
                        if (e == -1)
                        {
                            //Add octet
                            e = StrToNum.StrToPositiveInt(b.Pointer, b.Length, 0, 255);
                            if (e != -1)
                            {
                                c[n--] = (byte)e;
                                continue;
                            }
                        }
                        else if ((++e) != b.Length)
                        {
                            //Restart on the last numerals
                            b.Length -= e;
                            b.Pointer += e;
                            n = 3;
                            i = 0;
                            goto FindRet;
                        }
                        //Valid Out? MAX = 0.0.0.0.
                        if (q.Length < 7)
                            return 0;
                        // Reached when a piece is out of range or ends in a non-digit. With under
                        // seven characters left no address can follow; otherwise the count
                        // restarts at the next piece.
                        n = 3;
                        i = 0;
                        continue;
                    //Add last part
                    default:
                        // An empty last piece ends the whole search with 0.
                        if (b.Length == 0)
                            return 0;

                        //Numeral
                        e = 0;
                        // Unlike a middle part, the last number is read from the front and may be
                        // followed by other text, so '20;' yields 20.
                        while (true)
                        {
                            if (b.Pointer[e] > '9' || b.Pointer[e] < '0')
                                break;
                            if (++e == b.Length)
                                break;
                        }
                        // No leading digit, so the count restarts. A one-character piece is
                        // skipped. A longer piece loses its first character, and FindRet looks for
                        // a first number at its end.
                        if (e == 0)
                        {
                            n = 3;
                            i = 0;
                            if (b.Length == 1)
                            {
                                if (q.Length >= 7)
                                    continue;
                                return 0;
                            }
                            //Skip char
                            b.Length -= 1;
                            b.Pointer += 1;
                            goto FindRet;
                        }
                        // Up to 12 leading digits go to StrToPositiveInt; a value within 0 to 255
                        // completes the address in c[0].
                        if (e < 13)
                        {
                            //Complete
                            int v = StrToNum.StrToPositiveInt(b.Pointer, e, 0, 255);
                            if (v != -1)
                            {
                                *c = (byte)v;
                                return i;
                            }
                        }

                        //Next start
                        b.Pointer += e;
                        // Too long or out of range: b now points just past the digit run, and q,
                        // which starts further on, grows by the gap q.Pointer - b.Pointer. The
                        // next Foward then resumes right after those digits.
                        q.Length += (int)(q.Pointer - b.Pointer);
                        //Valid Out? MAX = 0.0.0.0
                        if (q.Length <= 6)
                            return 0;
                        q.Pointer = b.Pointer;
                        n = 3;
                        i = 0;
                        continue;
                }

            // FindRet looks for a first number in b. At least five characters must remain in q to
            // hold the other three parts, as in 0.0.0.
            FindRet:
                //Last
                if (q.Length < 5)
                    return 0;

                //Next non numeral char
                e = b.Length;
                // Finds where the trailing digits of b begin. After ++e, e equals b.Length when b
                // ends in a non-digit, and such a piece is passed over with n still 3.
                while (true)
                {
                    if ((--e) == -1)
                        break;
                    if (b.Pointer[e] > '9' || b.Pointer[e] < '0')
                        break;
                }
                if ((++e) == b.Length)
                    continue;

                //Next
                if (e != 0)
                {
                    b.Pointer += e;
                    b.Length -= e;
                }
                // Only the trailing digits are kept, so 'ip=10' gives 10. A run of 13 or more
                // digits, or a value above 255, leaves n at 3, and the loop reads the next piece.
                if (b.Length < 13)
                {
                    //Valid Byte ?
                    e = StrToNum.StrToPositiveInt(b.Pointer, b.Length, 0, 255);
                    if (e == -1)
                        continue;

                    //Save
                    c[n--] = (byte)e;
                }
            }
        //End Error
        NoIP:
            return 0;
        }


        /// <summary>
        /// Verificar se o pedaco de memoria contem o IP
        /// </summary>
        private static unsafe uint recognize(byte* p, int l, bool strict)
        {
            //Existe IP
            var q = new PByte(p, l, true, true, true);
            // Single-byte twin of the char recognize with the same flow; the PByte constructor
            // takes one more flag than PChar.
            if (q.Length < 7)
                return 0;
            PByte b;
            uint i = 0;
            byte* c = (byte*)&i;

            //Recognize
            int n = 3, e;
            if (strict)
            {
                while (true)
                {
                    //Stop?
                    b = q.Foward((byte)'.', false);
                    if (n == 0)
                        break;

                    //Validar
                    if (q.Length == 0 || b.Length == 0 || b.Length >= 4)
                        goto NoIP;

                    //Numeral
                    e = 0;
                    while (true)
                    {
                        // ':' and '/' are the characters just after '9' and just before '0' in
                        // ASCII, so this is the same digit test as in the char version.
                        if (b.Pointer[e] >= (byte)':' || b.Pointer[e] <= (byte)'/')
                            break;

                        if (++e == b.Length)
                            break;
                    }
                    //Incoerente
                    if (b.Length != e)
                        goto NoIP;
                    //Validar < 255
                    e = StrToNum.StrToPositiveInt(b.Pointer, e, 0, 255);
                    if (e == -1)
                        goto NoIP;

                    //Guardar
                    c[n--] = (byte)e;


                }

                //Last
                if (b.Length == 0)
                    goto NoIP;

                //Numeral
                e = 0;
                while (true)
                {
                    if (b.Pointer[e] >= (byte)':' || b.Pointer[e] <= (byte)'/')
                        break;
                    if (++e == 4)
                        break;
                    if (e == b.Length)
                        break;
                }
                //Incoerent
                switch (e)
                {
                    case 0: goto NoIP;
                    case 4: goto NoIP;
                }
                //Superior 255?
                e = StrToNum.StrToPositiveInt(b.Pointer, e, 0, 255);
                if (e == -1)
                    goto NoIP;

                //Complete
                *c = (byte)e;
                return i;
            }
            while (true)
            {
                //Numeral
                b = q.Foward((byte)'.', true);
                // Same states as the char version: n = 3 for a first number, 2 and 1 for middle
                // ones, 0 for the last.
                switch (n)
                {
                    //Find 4 parts
                    case 3: goto FindRet;
                    //Add middle part
                    case 2:
                    case 1:
                        //Out? max = [d-d-d-d]
                        if (q.Length == 0)
                            return 0;
                        if (b.Length >= 13)
                        {
                            n = 3;
                            i = 0;
                            goto FindRet;
                        }
                        //Next non numeral char
                        e = b.Length;
                        while (true)
                        {
                            if ((--e) == -1)
                                break;
                            if (b.Pointer[e] >= (byte)':' || b.Pointer[e] <= (byte)'/')
                                break;
                        }
                        if (e == -1)
                        {
                            //Add octet
                            e = StrToNum.StrToPositiveInt(b.Pointer, b.Length, 0, 255);
                            if (e != -1)
                            {
                                c[n--] = (byte)e;
                                continue;
                            }
                        }
                        else if ((++e) != b.Length)
                        {
                            //Restart on the last numerals
                            b.Length -= e;
                            b.Pointer += e;
                            n = 3;
                            i = 0;
                            goto FindRet;
                        }
                        //Valid Out? MAX = 0.0.0.0.
                        if (q.Length < 7)
                            return 0;
                        n = 3;
                        i = 0;
                        continue;
                    //Add last part
                    default:
                        if (b.Length == 0)
                            return 0;

                        //Numeral
                        e = 0;
                        while (true)
                        {
                            if (b.Pointer[e] >= (byte)':' || b.Pointer[e] <= (byte)'/')
                                break;
                            if (++e == b.Length)
                                break;
                        }
                        if (e == 0)
                        {
                            n = 3;
                            i = 0;
                            if (b.Length == 1)
                            {
                                if (q.Length >= 7)
                                    continue;
                                return 0;
                            }
                            //Skip char
                            b.Length -= 1;
                            b.Pointer += 1;
                            goto FindRet;
                        }
                        if (e < 13)
                        {
                            //Complete
                            int v = StrToNum.StrToPositiveInt(b.Pointer, e, 0, 255);
                            if (v != -1)
                            {
                                *c = (byte)v;
                                return i;
                            }
                        }

                        //Next start
                        b.Pointer += e;
                        // Widens q back to begin right after the digit run, exactly as in the char
                        // version.
                        q.Length += (int)(q.Pointer - b.Pointer);
                        //Valid Out? MAX = 0.0.0.0
                        if (q.Length <= 6)
                            return 0;
                        q.Pointer = b.Pointer;
                        n = 3;
                        i = 0;
                        continue;
                }

            // Same first-number search: at least five bytes must remain in q, and only the
            // trailing digits of b count.
            FindRet:
                //Last
                if (q.Length < 5)
                    return 0;

                //Next non numeral char
                e = b.Length;
                while (true)
                {
                    if ((--e) == -1)
                        break;
                    if (b.Pointer[e] >= (byte)':' || b.Pointer[e] <= (byte)'/')
                        break;
                }
                if ((++e) == b.Length)
                    continue;

                //Next
                if (e != 0)
                {
                    b.Pointer += e;
                    b.Length -= e;
                }
                // A trailing run under 13 digits with a value within 0 to 255 goes into c[n], and
                // n moves to the next lower byte.
                if (b.Length < 13)
                {
                    //Valid Byte ?
                    e = StrToNum.StrToPositiveInt(b.Pointer, b.Length, 0, 255);
                    if (e == -1)
                        continue;

                    //Save
                    c[n--] = (byte)e;
                }
            }
        //End Error
        NoIP:
            return 0;
        }
    }
}

/*
 * PChar is a pointer-and-length view over UTF-16 text: it slices, trims and tokenizes by moving
 * the pointer and the length, not by building new strings. The constructors do the trimming and
 * quote removal, for blank characters, flag-selected blank classes, custom character sets or a
 * CharGroup, and the Trim and RemoveQuotes methods call them on the current view. The Foward* and
 * Backward* methods use the struct as a cursor. Each call returns the next token from the front or
 * the back and shrinks the struct to the text that is left, and it sets Pointer to null once the
 * input is used up, so repeated calls on one variable walk through the text. Equality, ordering
 * and hashing look at the characters in order (ordinal), not at where the text sits in memory.
 */
using System;
using System.Globalization;
using LorviTro.Lit;
using LorviTro.Uti;
using LorviTro.Txt;


namespace LorviTro.Mem
    {
    /// <summary>
    /// Its fields are public and mutable, and every cursor method changes them in place. Call these
    /// methods on a variable: calling them on a copy leaves the original unchanged. Copying a PChar
    /// copies only the pointer and the length, so both copies see the same characters.
    /// </summary>
    public unsafe struct PChar : IComparable<PChar>, IEquatable<PChar>
        {
        /// <summary>
        /// Points at the first character of the view. The memory behind it must stay fixed and
        /// alive while any PChar refers to it. The cursor methods set it to null to mark that the
        /// input is used up.
        /// </summary>
        public char* Pointer;
        /// <summary>
        /// Counted in chars, not bytes. It can be 0 while Pointer is not null, which is an empty
        /// token that still has a position, such as the one between two adjacent separators.
        /// </summary>
        public int   Length;

        /// <summary>
        /// Null pointer and length 0; this is the same state the cursor methods leave behind when
        /// they finish.
        /// </summary>
        public static readonly PChar Zero=default(PChar);

        /// <summary>
        /// Stores both values as given, with no range check.
        /// </summary>
        public PChar(char* p, int l) { Pointer=p; Length=l; }

        /// <summary>
        /// Starts i chars into pChar and takes l chars. The caller must keep i+l inside the memory
        /// that pChar covers.
        /// </summary>
        public PChar(PChar pChar, int i, int l) { Pointer=pChar.Pointer+i; Length=l; }

        /// <summary>
        /// Removes a matching pair of quotes from the ends of the text and can trim blanks,
        /// depending on mode and the two afterTrim flags.
        /// </summary>
        public PChar(char* p,
                     int   l,
                     RemoveQuotesMode   mode,
                     bool  afterTrimL,
                     bool  afterTrimR)
            {
            // Only the continue at the pcNext step repeats this loop, after it has peeled one pair
            // of quotes; every other path returns.
            while(true)
                {
                // Fewer than two chars can't hold an opening and a closing quote, so only the
                // blank check is left to do.
                if(l<2)
                    {
                    // A single char from the same blank set that the two-flag trim constructor
                    // uses becomes empty when either afterTrim flag is set; for example " " gives
                    // Length 0.
                    if(l==1 && (afterTrimL || afterTrimR))
                        {
                        switch(*p)
                            {
                            case '\0'   :
                            case '\t'   :
                            case '\n'   :
                            case '\x000B':
                            case '\x000C':
                            case '\r'   :
                            case ' '    :
                            case '\x0085':
                            case '\x00A0':
                            case '\x1680':
                            case '\x2000':
                            case '\x2001':
                            case '\x2002':
                            case '\x2003':
                            case '\x2004':
                            case '\x2005':
                            case '\x2006':
                            case '\x2007':
                            case '\x2008':
                            case '\x2009':
                            case '\x200A':
                            case '\x200B':
                            case '\x2028':
                            case '\x2029':
                            case '\x202F':
                            case '\x3000':
                            case '\xFEFF': { l=0; break; }
                            }
                        }
                    // Lengths of 0 or below are stored as they are.
                    Pointer=p; Length=l; return;
                    }

                PChar pc;
                switch(mode)
                    {
                    // These modes trim blanks from both sides before they look for quotes,
                    // whatever the afterTrim flags say. So `  "ab"  ` first becomes `"ab"`.
                    case RemoveQuotesMode.RemoveOne:
                    case RemoveQuotesMode.RemoveAll: {
                        pc=new PChar(p, l, true, true);
                        // After trimming, fewer than two chars can't be quoted, so the trimmed
                        // text is stored without a quote check.
                        if(pc.Length<2) goto pcOne;
                        break;
                        }

                    // No trim first, so the quotes must sit at the very first and very last
                    // positions.
                    case RemoveQuotesMode.RemoveOneNoTrim:
                    case RemoveQuotesMode.RemoveAllNoTrim: {
                        pc=new PChar(p, l);
                        break;
                        }

                    // Any other mode removes no quotes; it only trims with the afterTrim flags, or
                    // stores the text unchanged when both flags are false.
                    default: {
                        if(afterTrimL || afterTrimR) pc=new PChar(p, l, afterTrimL, afterTrimR);
                        else { Pointer=p; Length=l; return; }
                        goto pcOne;
                        }
                    }

                // At this point pc.Length is at least 2, so the first and last characters are at
                // different positions.
                switch(*pc.Pointer)
                    {
                    case '\'' :
                    // Straight quotes need the same char at both ends: 'ab' and "ab" match, but
                    // 'ab" does not.
                    case '"'  : { if(pc.Pointer[pc.Length-1]==*pc.Pointer) goto pcNext; break; }
                    // Typographic quotes need their own closing partner at the end.
                    case '«'  : { if(pc.Pointer[pc.Length-1]=='»') goto pcNext;          break; }
                    case '‘'  : { if(pc.Pointer[pc.Length-1]=='’') goto pcNext;          break; }
                    case '“'  : { if(pc.Pointer[pc.Length-1]=='”') goto pcNext;          break; }
                    case '‹'  : { if(pc.Pointer[pc.Length-1]=='›') goto pcNext;          break; }
                    }

                // The text is not quoted. The afterTrim flags trim it unless mode has the bit
                // tested here set.
                if((afterTrimL || afterTrimR) &&
                  (mode&(RemoveQuotesMode)4)==0) pc=new PChar(pc.Pointer, pc.Length, afterTrimL, afterTrimR);

                goto pcOne;

                // Reached only when the first and last chars form a matching pair.
                pcNext:

                if((mode&RemoveQuotesMode.RemoveAllNoTrim)!=0)
                    {
                    p=pc.Pointer+1;
                    l=pc.Length-2;
                    continue;
                    }

                // Otherwise exactly one pair is stripped; for example "ab" becomes ab and ""
                // becomes an empty view just after the opening quote.
                pc.Pointer+=1;
                pc.Length-=2;

                // Trims the inside of the quotes with the afterTrim flags, and skips this when
                // nothing is left between them.
                if(pc.Length!=0 && (afterTrimL || afterTrimR)) pc=new PChar(pc.Pointer, pc.Length, afterTrimL, afterTrimR);

                // Common exit: every branch that reaches it has left its result in pc.
                pcOne:

                Pointer=pc.Pointer;
                Length=pc.Length;

                return;
                }
            }

        public PChar(char* p, int l, bool left, bool right)
            {
            // A length of 0 or below is stored unchanged.
            if(l>0)
                {
                if(left)
                    {
                    // Moves p forward over leading blanks.
                    while(true)
                        {
                        switch(*p)
                            {
                            case '\0'   : { break; }
                            case ' '    : { break; }
                            case '\t'   : { break; }
                            case '\r'   : { break; }
                            case '\n'   : { break; }
                            case '\x000B'   : {break; }
                            case '\x000C'   : {break; }
                            case '\x00A0'   : {break; }
                            case '\x0085'   : {break; }
                            case '\x1680': {break; }
                            case '\x2000': {break; }
                            case '\x2001': {break; }
                            case '\x2002': {break; }
                            case '\x2003': {break; }
                            case '\x2004': {break; }
                            case '\x2005': {break; }
                            case '\x2006': {break; }
                            case '\x2007': {break; }
                            case '\x2008': {break; }
                            case '\x2009': {break; }
                            case '\x200A': {break; }
                            case '\x200B': {break; }
                            case '\x202F': {break; }
                            case '\x2028': {break; }
                            case '\x2029': {break; }
                            case '\x3000': {break; }
                            case '\xFEFF': {break; }
                            default     : goto left_exit;
                            }
                        p+=1;
                        // If the text is all blanks, the result has length 0 and p one past the
                        // last char.
                        if((l-=1)==0) goto exit;
                        }
                    left_exit:

                    if(l==1) goto exit;
                    }

                // Trims from the end. For example "  ab \t" (l=6): the left scan leaves "ab \t"
                // (l=4); here '\t' gives l=3, ' ' gives l=2, and 'b' stops the scan, so the result
                // is "ab".
                if(right)
                    {
                    do
                        {
                        // A blank at p[l-1] falls through to the while, which drops it; the first
                        // non-blank jumps to exit.
                        switch(p[l-1])
                            {
                            case '\0'   : {break; }
                            case ' '    : {break; }
                            case '\t'   : {break; }
                            case '\r'   : {break; }
                            case '\n'   : {break; }
                            case '\x000B'   : {break; }
                            case '\x000C'   : {break; }
                            case '\x00A0'   : {break; }
                            case '\x0085'   : {break; }
                            case '\x1680': {break; }
                            case '\x2000': {break; }
                            case '\x2001': {break; }
                            case '\x2002': {break; }
                            case '\x2003': {break; }
                            case '\x2004': {break; }
                            case '\x2005': {break; }
                            case '\x2006': {break; }
                            case '\x2007': {break; }
                            case '\x2008': {break; }
                            case '\x2009': {break; }
                            case '\x200A': {break; }
                            case '\x200B': {break; }
                            case '\x202F': {break; }
                            case '\x2028': {break; }
                            case '\x2029': {break; }
                            case '\x3000': {break; }
                            case '\xFEFF': {break; }
                            default     : goto exit;
                            }
                        }
                    while(--l!=0);
                    }
                }

            exit:

            Pointer=p;
            Length=l;
            }


        public PChar(char* p,
                     int   l,
                     bool  left,
                     bool  right,
                     bool  sp,
                     bool  lat1,
                     bool  uni,
                     bool  tab,
                     bool  crlf,
                     bool  control)
            {
            if(l>0)
                {
                if(left)
                    {
                    while(true)
                        {
                        // A char whose class flag is off, or any char not listed, stops the left
                        // scan just as a non-blank does.
                        switch(*p)
                            {
                            case ' '    : { if(!sp) goto left_exit; break; }
                            case '\t'   : { if(!tab) goto left_exit; break; }
                            case '\r'   :
                            case '\n'   : { if(!crlf) goto left_exit; break; }
                            case '\x00A0'   :
                            case '\x0085'   : { if(!lat1) goto left_exit; break; }
                            case '\x1680':
                            case '\x2000':
                            case '\x2001':
                            case '\x2002':
                            case '\x2003':
                            case '\x2004':
                            case '\x2005':
                            case '\x2006':
                            case '\x2007':
                            case '\x2008':
                            case '\x2009':
                            case '\x200A':
                            case '\x202F':
                            case '\x2028':
                            case '\x2029':
                            case '\x3000':
                            case '\xFEFF':
                            case '\x200B': { if(!uni) goto left_exit; break; }

                            // These three are grouped under control, not under sp or uni.
                            case '\0'   :
                            case '\x000B'   :
                            case '\x000C'   : { if(!control) goto left_exit; break; }

                            default     : goto left_exit;
                            }
                        p+=1;
                        if((l-=1)==0) goto exit;
                        }
                    // As in the two-flag constructor, a single remaining char is known to stop the
                    // scan, so the right side is skipped.
                    left_exit:

                    if(l==1) goto exit;
                    }

                if(right)
                    {
                    while(true)
                        {
                        // Here each case shortens l itself and leaves when the flag is off or l
                        // reaches 0. So with only sp set, "ab \t" keeps its tab and stays at
                        // length 4.
                        switch(p[l-1])
                            {
                            case ' '    : { if(!sp || (--l)==0) goto exit; break; }
                            case '\t'   : { if(!tab || (--l)==0) goto exit; break; }
                            case '\r'   :
                            case '\n'   : { if(!crlf || (--l)==0) goto exit; break; }
                            case '\x00A0'   :
                            case '\x0085'   : { if(!lat1 || (--l)==0) goto exit; break; }
                            case '\x1680':
                            case '\x2000':
                            case '\x2001':
                            case '\x2002':
                            case '\x2003':
                            case '\x2004':
                            case '\x2005':
                            case '\x2006':
                            case '\x2007':
                            case '\x2008':
                            case '\x2009':
                            case '\x200A':
                            case '\x200B':
                            case '\x2028':
                            case '\x2029':
                            case '\x3000':
                            case '\xFEFF':
                            case '\x202F': { if(!uni || (--l)==0) goto exit; break; }
                            case '\0'   :
                            case '\x000B'   :
                            case '\x000C'   : { if(!control || (--l)==0) goto exit; break; }
                            default     : goto exit;
                            }
                        }
                    }
                }

            exit:

            Pointer=p;
            Length=l;
            }



        /// <summary>
        /// Trims any char of the pTrim/lTrim set from the chosen ends, with Comp.Exist used as the
        /// membership test.
        /// </summary>
        public PChar(char* p,
                     int   l,
                     char* pTrim,
                     int   lTrim,
                     bool  left,
                     bool  right)
            {
            if(l>0)
                {
                if(left)
                    {
                    // Counts the leading chars that belong to the set; a do-while is enough
                    // because l>0 here.
                    int i=0; do { if(!Comp.Exist(pTrim, lTrim, p[i])) break; } while((++i)!=l);

                    // If every char belongs to the set, the result has length 0 but p stays at the
                    // start, unlike the blank trim, which leaves p at the end.
                    if(i==l) l=0;
                    else
                        {
                        p+=i;
                        l-=i;

                        // A single remaining char is the one that stopped the left scan, so it is
                        // kept.
                        if(right && l!=1)
                            {
                            // Trace for "ab.." with set ".": l=4; --l=3 is '.', --l=2 is '.',
                            // --l=1 is 'b' and stops; ++l gives 2, so the result is "ab". The char
                            // at p[0] is not in the set, so the scan stops before l reaches 0.
                            do {} while(Comp.Exist(pTrim, lTrim, p[--l]) && l!=0);
                            ++l;
                            }
                        }
                    }
                else
                if(right)
                    {
                    // Right side only: if every char is in the set, l runs down to -1 and the ++l
                    // below turns it into 0.
                    do {} while((--l)!=-1 && Comp.Exist(pTrim, lTrim, p[l]));
                    ++l;
                    }
                }

            Pointer=p;
            Length=l;
            }


        /// <summary>
        /// Same as the pointer-set trim, with the set given as an array; an empty array leaves the
        /// text unchanged.
        /// </summary>
        public PChar(char* p, int l, bool left, bool right, char[] cTrim)
            {
            var lTrim=cTrim.Length;

            if(lTrim!=0)
                {
                // The array is pinned only during the call. The result points into p, not into
                // cTrim, so it stays valid after the fixed block ends.
                fixed(char* pTrim=cTrim)
                    {
                    var pc=new PChar(p, l, pTrim, lTrim, left, right);

                    Pointer=pc.Pointer;
                    Length=pc.Length;
                    }

                return;
                }

            Pointer=p;
            Length=l;
            }


        /// <summary>
        /// Picks the trim by CharGroup. pch/lch are used by Custom and passed to InGroup for the
        /// other groups.
        /// </summary>
        public PChar(char* p,
                     int   l,
                     CharGroup group,
                     char* pch,
                     int   lch,
                     bool  left,
                     bool  right)
            {
            if(l>0)
                {
                switch(group)
                    {
                    // AllBlanks uses the fixed blank set, and pch is not used.
                    case CharGroup.AllBlanks: {

                        var pc=new PChar(p, l, left, right);

                        Pointer=pc.Pointer;
                        Length=pc.Length;

                        return;
                        }

                    // Custom treats pch/lch as the set of chars to trim.
                    case CharGroup.Custom: {

                        var pc=new PChar(p, l, pch, lch, left, right);

                        Pointer=pc.Pointer;
                        Length=pc.Length;
                        return;
                        }

                    // Other groups test each char with InGroup, using the same left-then-right
                    // scan and the same length rules as the pointer-set trim.
                    default: {

                        if(left)
                            {
                            int i=0; do { if(!p[i].InGroup(group, pch, lch)) break; } while((++i)!=l);

                            if(i==l) l=0;
                            else
                                {
                                p+=i;
                                l-=i;

                                if(right && l!=1)
                                    {
                                    do {} while(p[--l].InGroup(group, pch, lch) && l!=0);
                                    ++l;
                                    }
                                }
                            }
                        else
                        if(right)
                            {
                            do {} while((--l)!=-1 && p[l].InGroup(group, pch, lch));
                            ++l;
                            }
                        }
                    break;
                    }
                }

            Pointer=p;
            Length=l;
            }


        public PChar(char* p,
                     int   l,
                     bool  left,
                     bool  right,
                     CharGroup group,
                     char[] custom)
            {
            // A null or empty custom array becomes a null pointer and a length of 0 for the
            // CharGroup constructor.
            var lch=custom == null ? 0 : custom.Length;
            if(lch!=0)
                {
                // Pinned only for the call; the result points into p, not into custom.
                fixed(char* pch=custom)
                    {
                    var pc=new PChar(p, l, group, pch, lch, left, right);
                    Pointer=pc.Pointer;
                    Length=pc.Length;
                    }
                }
            else
                {
                var pc=new PChar(p, l, group, null, 0, left, right);
                Pointer=pc.Pointer;
                Length=pc.Length;
                }
            }

        //====================================================================
        // Comienza en el primer caracter c y lo descarta,
        // Retorna la parte antes del caracter
        // DESCARTA EL CARACTER
        public PChar Foward(char c, bool ignoreEmpty)
            {
            // A view whose Pointer is already null is returned unchanged, so calling again after
            // the end keeps returning the exhausted view.
            if(Pointer==null) return this;

            // An empty view with a pointer is returned as the last token, and the cursor is marked
            // as used up.
            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=0;

            // With ignoreEmpty, leading separators are skipped, so no empty token comes out at the
            // front.
            if(ignoreEmpty)
                {
                do
                    {
                    if(Pointer[i]!=c) break;
                    ++i;
                    }
                while(i!=Length);

                // The text held only separators: the cursor is emptied and that exhausted view is
                // returned.
                if(i==Length)
                    {
                    Pointer=null; Length=0;
                    return this;
                    }

                if(i!=0)
                    {
                    Pointer+=i;
                    Length-=i;
                    }

                // A single char left is known not to be c, so it is the whole token.
                if(Length==1)
                    {
                    PChar r=this;
                    Pointer=null; Length=0;
                    return r;
                    }

                // Index 0 is already known not to be c, so the search starts at 1.
                i=1;
                }

            // Without ignoreEmpty the search starts at 0, so a leading separator gives an empty
            // token: ",b" returns "" and leaves "b".
            do
                {
                if(Pointer[i]==c) break;
                ++i;
                }
            while(i!=Length);

            // No separator: the whole remainder is the token and the cursor is used up.
            if(i==Length)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            // The token is everything before the separator, and the separator itself is consumed.
            // For "a,b,c" the call returns "a" and leaves "b,c".
            PChar r2=new PChar(Pointer, i);
            Pointer+=(i+=1);
            Length-=i;
            return r2;
            }
        //====================================================================
        // Comienza en el último caracter c y lo descarta,
        // Retorna la parte después del caracter
        // DESCARTA EL CARACTER
        public PChar Backward(char c, bool ignoreEmpty)
            {
            // Mirror of Foward(char, bool): it takes the last token and keeps the text before it.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            // Starting at Length makes the first pre-decrement read the last char.
            int i=Length;

            if(ignoreEmpty)
                {
                // With ignoreEmpty, trailing separators are skipped; i ends at the last char that
                // is not c, or at -1.
                do {} while((--i)!=-1 && Pointer[i]==c);

                if(i<1)
                    {
                    if(i==-1)
                        {
                        Pointer=null; Length=0;
                        return this;
                        }

                    // Only index 0 is not a separator, so that one char is the token.
                    PChar r2=new PChar(Pointer, 1);
                    Pointer=null; Length=0;
                    return r2;
                    }

                // Drops the trailing separators from the view. i still marks the char that is not
                // c, so the search below starts at i-1.
                Length=i+1;
                }

            do {} while((--i)!=-1 && Pointer[i]!=c);

            if(i==-1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }


            // The token is the text after the last separator; the separator is consumed and the
            // view keeps what lies before it. "a/b/c" returns "c" and leaves "a/b"; "a/" without
            // ignoreEmpty returns an empty token and leaves "a".
            PChar r3= new PChar(Pointer+(i+1), Length-(i+1));
            Length=i;
            return r3;
            }


        //====================================================================
        // Comienza en el primer caracter c y lo descarta,
        // Retorna la parte antes del caracter
        // DESCARTA EL CARACTER
        public PChar Foward(char* p, int l, bool ignoreEmpty)
            {
            // Same cursor split as Foward(char, bool), except that any char in the p/l set counts
            // as a separator (membership by Comp.Exist). With set ",;", "a;b,c" returns "a" and
            // leaves "b,c".
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=0;

            if(ignoreEmpty)
                {
                do
                    {
                    // Skips leading chars that are in the set.
                    if(!Comp.Exist(p, l, Pointer[i])) break;
                    ++i;
                    }
                while(i!=Length);

                if(i==Length)
                    {
                    Pointer=null; Length=0;
                    return this;
                    }

                if(i!=0)
                    {
                    Pointer+=i;
                    Length-=i;
                    }

                if(Length==1)
                    {
                    PChar r=this;
                    Pointer=null; Length=0;
                    return r;
                    }

                i=1;
                }

            do
                {
                // Stops on the first char that is in the set.
                if(Comp.Exist(p, l, Pointer[i])) break;
                ++i;
                }
            while(i!=Length);

            if(i==Length)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            PChar r2 = new PChar(Pointer, i);
            Pointer+=(i+=1);
            Length-=i;
            return r2;
            }

        //====================================================================
        // Comienza en el último caracter c y lo descarta,
        // Retorna la parte después del caracter
        // DESCARTA EL CARACTER
        public PChar Backward(char* p, int l, bool ignoreEmpty)
            {
            // Mirror of the set-based Foward: it returns the text after the last char that is in
            // the set.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=Length;

            if(ignoreEmpty)
                {
                // Skips trailing chars that are in the set before searching.
                do {} while((--i)!=-1 && Comp.Exist(p, l, Pointer[i]));

                if(i<1)
                    {
                    if(i==-1)
                        {
                        Pointer=null; Length=0;
                        return this;
                        }

                    PChar r2=new PChar(Pointer, 1);
                    Pointer=null; Length=0;
                    return r2;
                    }

                Length=i+1;
                }

            // Searches backward for the nearest char that is in the set.
            do {} while((--i)!=-1 && !Comp.Exist(p, l, Pointer[i]));

            if(i==-1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }


            PChar r3= new PChar(Pointer+(i+1), Length-(i+1));
            Length=i;
            return r3;
            }

        //====================================================================
        // Comienza en el primer caracter c y lo descarta,
        // Retorna la parte antes del caracter
        // DESCARTA EL CARACTER
        public PChar Foward(CharGroup group, char* pch, int lch, bool ignoreEmpty)
            {
            // Same cursor split, with InGroup(group, pch, lch) deciding which chars are
            // separators.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=0;

            if(ignoreEmpty)
                {
                do
                    {
                    // Skips leading chars that are in the group.
                    if(!Pointer[i].InGroup(group, pch, lch)) break;
                    ++i;
                    }
                while(i!=Length);

                if(i==Length)
                    {
                    Pointer=null; Length=0;
                    return this;
                    }

                if(i!=0)
                    {
                    Pointer+=i;
                    Length-=i;
                    }

                if(Length==1)
                    {
                    PChar r=this;
                    Pointer=null; Length=0;
                    return r;
                    }

                i=1;
                }

            do
                {
                if(Pointer[i].InGroup(group, pch, lch)) break;
                ++i;
                }
            while(i!=Length);

            if(i==Length)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            PChar r2 =new PChar(Pointer, i);
            Pointer+=(i+=1);
            Length-=i;
            return r2;
            }

        //====================================================================
        // Comienza en el último caracter c y lo descarta,
        // Retorna la parte después del caracter
        // DESCARTA EL CARACTER
        public PChar Backward(CharGroup group, char* pch, int lch, bool ignoreEmpty)
            {
            // Mirror of the group-based Foward: it returns the text after the last char that is in
            // the group.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=Length;

            if(ignoreEmpty)
                {
                // Skips trailing chars that are in the group before searching.
                do {} while((--i)!=-1 && Pointer[i].InGroup(group, pch, lch));

                if(i<1)
                    {
                    if(i==-1)
                        {
                        Pointer=null; Length=0;
                        return this;
                        }

                    PChar r2=new PChar(Pointer, 1);
                    Pointer=null; Length=0;
                    return r2;
                    }

                Length=i+1;
                }

            do {} while((--i)!=-1 && !Pointer[i].InGroup(group, pch, lch));

            if(i==-1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            PChar r3 = new PChar(Pointer+(i+1), Length-(i+1));
            Length=i;
            return r3;
            }

        //====================================================================
        // Busca en el texto el primer segmento de varios subsegmentos que están
        // entre CrLfs consecutivos.
        // El resultado es el segmento sin CrLfs consecutivos al principio
        // y sin el separador al final
        // El texto restante comienza a continuación del separador
        //
        // double line: doble CrLf es separador
        //              un CrLf en medio de un doble CrLf, es separador
        // single line: al principio y al final, un salto no vale
        //              en medio 2 saltos seguidos son el mismo separador, o separador cada uno puesto que son 2 cadenas diferentes
        public PChar FowardParagraph(bool doubleLine)
            {
            // Works on whole lines: it finds line breaks and treats right-trimmed lines of length
            // 0 as blank.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r1=this;
                Pointer=null; Length=0;
                return r1;
                }

            // i is where the next line break starts; l is its length, 2 for \r\n and 1 for a lone
            // \r or \n.
            int i;
            int l=0;

            PChar r;

            // This loop skips blank lines until it finds the first line with content.
            do
                {
                i=0;

                do
                    {
                    if(Pointer[i]=='\r')
                        {
                        // The i!=Length-1 test keeps the \n lookahead inside the text; a \r at the
                        // very end counts as a 1-char break.
                        if(i!=Length-1 && Pointer[i+1]=='\n') { l=2; break; }
                        l=1;
                        break;
                        }
                    if(Pointer[i]=='\n')
                        {
                        l=1;
                        break;
                        }

                    ++i;
                    }
                while(i!=Length);


                // The line is trimmed only on the right with the blank set, so a line of only
                // spaces gets length 0 and counts as blank, while leading indentation stays.
                r=new PChar(Pointer, i, false, true);


                // No break left: this line is the last one and the cursor is used up.
                if(i==Length)
                    {
                    Length=0;
                    Pointer=null;
                    return r;
                    }

                // Consumes the line together with its break.
                Length-=(i+=l);

                if(Length==0)
                    {
                    Pointer=null;
                    return r;
                    }

                Pointer+=i;
                }
            while(r.Length==0);



            // Single-line mode: the result is the first line with content, and the cursor sits
            // just after its break.
            if(!doubleLine) return r;

            PChar r2;

            // Double-line mode: the following lines are appended to r until a blank line or the
            // end of the text.
            while(true)
                {
                i=0;

                do
                    {
                    if(Pointer[i]=='\r')
                        {
                        if(i!=Length-1 && Pointer[i+1]=='\n') { l=2; break; }
                        l=1;
                        break;
                        }
                    if(Pointer[i]=='\n')
                        {
                        l=1;
                        break;
                        }

                    ++i;
                    }
                while(i!=Length);


                r2=new PChar(Pointer, i, false, true);


                if(i==Length)
                    {
                    Length=0;
                    Pointer=null;
                    break;
                    }

                Length-=(i+=l);

                if(Length==0)
                    {
                    Pointer=null;
                    break;
                    }

                // The pointer moves before the blank check, so the blank line that ends the
                // paragraph is consumed as well.
                Pointer+=i;

                // A blank line ends the paragraph.
                if(r2.Length==0) return r;
                // Widens r up to the end of r2, so it also covers the line breaks between them.
                // For "\r\nA\r\nB\r\n\r\nC" the first call returns "A\r\nB" and leaves "C".
                r.Length=(int)(r2.Pointer-r.Pointer)+r2.Length;
                }

            // At the end of the text, the last line is appended when it is not blank; r2 still
            // points into the original memory even though the cursor was cleared.
            if(r2.Length!=0) r.Length=(int)(r2.Pointer-r.Pointer)+r2.Length;

            return r;
            }

        //====================================================================
        // Comienza en el primer caracter c y lo descarta,
        // Retorna la parte antes del caracter
        // DESCARTA EL CARACTER
        public PChar FowardCrLf(bool ignoreEmpty)
            {
            // Splits off one line, treating \r\n, a lone \r and a lone \n each as one break.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=0;

            // With ignoreEmpty, all leading \r and \n chars are skipped, so blank lines at the
            // front give no empty tokens.
            if(ignoreEmpty)
                {
                do
                    {
                    if(Pointer[i]!='\r' && Pointer[i]!='\n') break;
                    ++i;
                    }
                while(i!=Length);

                if(i==Length)
                    {
                    Pointer=null; Length=0;
                    return this;
                    }

                if(i!=0)
                    {
                    Pointer+=i;
                    Length-=i;
                    }

                if(Length==1)
                    {
                    PChar r=this;
                    Pointer=null; Length=0;
                    return r;
                    }

                i=1;
                }

            // The search starts at 1 after the skip above, otherwise at 0. Without ignoreEmpty,
            // "\n\nb" returns "" and leaves "\nb".
            do
                {
                switch(Pointer[i])
                    {
                    case '\n':
                        {
                        PChar r2 = new PChar(Pointer, i);
                        Pointer+=(i+=1);
                        Length-=i;
                        return r2;
                        }

                    case '\r':
                        {
                        PChar r2 = new PChar(Pointer, i);
                        // A \r followed by \n is consumed as one break; the i!=Length check keeps
                        // the lookahead inside the text.
                        if((++i)!=Length && Pointer[i]=='\n') ++i;
                        Pointer+=i;
                        Length-=i;
                        return r2;
                        }
                    }

                ++i;
                }
            while(i<Length);

            // No break: the rest is the last line and the cursor is used up.
            PChar r3=this;
            Pointer=null; Length=0;
            return r3;
            }

        //====================================================================
        // Comienza en el último caracter c y lo descarta,
        // Retorna la parte después del caracter
        // DESCARTA EL CARACTER
        public PChar BackwardCrLf(bool ignoreEmpty)
            {
            // Takes the last line and keeps the text before its break. "a\r\nb" returns "b" and
            // leaves "a".
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=Length;

            if(ignoreEmpty)
                {
                // With ignoreEmpty, trailing \r and \n chars are dropped first.
                do {} while((--i)!=-1 && (Pointer[i]=='\n' || Pointer[i]=='\r'));

                if(i<1)
                    {
                    if(i==-1)
                        {
                        Pointer=null; Length=0;
                        return this;
                        }

                    PChar r2 = new PChar(Pointer, 1);
                    Pointer=null; Length=0;
                    return r2;
                    }

                Length=i+1;
                }

            // i is either Length or the last char that is not a break, so the first char checked
            // is the one before it.
            while((--i)!=-1)
                {
                switch(Pointer[i])
                    {
                    case '\n':
                        {
                        PChar r2 = new PChar(Pointer+(i+1), Length-(i+1));
                        // When the \n is preceded by \r, the whole \r\n pair is removed from the
                        // remainder.
                        if((i)!=0 && Pointer[i-1]=='\r') --i;
                        Length=i;
                        return r2;
                        }

                    case '\r':
                        {
                        PChar r2=new PChar(Pointer+(i+1), Length-(i+1));
                        Length=i;
                        return r2;
                        }
                    }
                }

            PChar r3=this;
            Pointer=null; Length=0;
            return r3;
            }


        //====================================================================
        // Comienza en el primer caracter c y lo descarta,
        // Retorna la parte antes del caracter
        // DESCARTA EL CARACTER
        public PChar FowardBlank(bool sp,
                                 bool lat1,
                                 bool uni,
                                 bool tab,
                                 bool crlf,
                                 bool control)
            {
            // Splits at the first char whose blank class is switched on, using the same
            // flag-to-class mapping as the flagged trim constructor. With every flag false nothing
            // matches, and the whole text is returned.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=0;

            do
                {
                switch(Pointer[i])
                    {
                    // With the flag off, break leaves only the switch, so the char counts as
                    // ordinary and the scan goes on.
                    case ' '    : { if(!sp) break; goto exit; }
                    case '\t'   : { if(!tab) break; goto exit; }
                    case '\r'   :
                    case '\n'   : { if(!crlf) break; goto exit; }
                    case '\x00A0'   :
                    case '\x0085'   : { if(!lat1) break; goto exit; }
                    case '\x1680':
                    case '\x2000':
                    case '\x2001':
                    case '\x2002':
                    case '\x2003':
                    case '\x2004':
                    case '\x2005':
                    case '\x2006':
                    case '\x2007':
                    case '\x2008':
                    case '\x2009':
                    case '\x200A':
                    case '\x202F':
                    case '\x2028':
                    case '\x2029':
                    case '\x3000':
                    case '\xFEFF':
                    case '\x200B': { if(!uni) break; goto exit; }

                    case '\0'   :
                    case '\x000B'   :
                    case '\x000C'   : { if(!control) break; goto exit; }
                    }

                ++i;
                }
            while(i!=Length);

            exit:

            if(i==Length)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            // Only one blank is consumed: "ab  cd" with sp returns "ab" and leaves " cd", so the
            // next call returns an empty token.
            PChar r2 = new PChar(Pointer, i);
            Pointer+=(i+=1);
            Length-=i;
            return r2;
            }

        //====================================================================
        // Comienza en el último caracter c y lo descarta,
        // Retorna la parte después del caracter
        // DESCARTA EL CARACTER
        public PChar BackwardBlank(bool sp,
                                   bool lat1,
                                   bool uni,
                                   bool tab,
                                   bool crlf,
                                   bool control)
            {
            // Mirror of the flagged FowardBlank: it returns the text after the last enabled blank
            // and keeps the text before it.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=Length;

            // Scans from the last char backward; a disabled class counts as an ordinary char.
            while((--i)!=-1)
                {
                switch(Pointer[i])
                    {
                    case ' '    : { if(!sp) break; goto exit; }
                    case '\t'   : { if(!tab) break; goto exit; }
                    case '\r'   :
                    case '\n'   : { if(!crlf) break; goto exit; }
                    case '\x00A0'   :
                    case '\x0085'   : { if(!lat1) break; goto exit; }
                    case '\x1680':
                    case '\x2000':
                    case '\x2001':
                    case '\x2002':
                    case '\x2003':
                    case '\x2004':
                    case '\x2005':
                    case '\x2006':
                    case '\x2007':
                    case '\x2008':
                    case '\x2009':
                    case '\x200A':
                    case '\x202F':
                    case '\x2028':
                    case '\x2029':
                    case '\x3000':
                    case '\xFEFF':
                    case '\x200B': { if(!uni) break; goto exit; }

                    case '\0'   :
                    case '\x000B'   :
                    case '\x000C'   : { if(!control) break; goto exit; }
                    }
                }

            exit:

            if(i==-1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            // The blank found is consumed and belongs to neither part.
            PChar r2 = new PChar(Pointer+(i+1), Length-(i+1));
            Length=i;
            return r2;
            }

        //====================================================================
        // Busca el primer grupo de caracteres a-z o alfanumérico
        public PChar FowardWord(bool  ignoreEmpty)
            {
            // Returns the next word: letters and digits, joined by certain punctuation when it
            // sits between a word char and a letter or number.
            if(Pointer==null) return this;

            if(Length<1)
                {
                var r=this;
                Pointer=null; Length=0;
                return r;
                }


            int i=0;

            while(true)
                {
                // ASCII chars are classified directly; the Unicode category check below is used
                // only for chars at 128 and above.
                if(Pointer[i]<128)
                    {
                    var c=Pointer[i];

                    if(c >= 'a' && c <= 'z' ||
                       c >= 'A' && c <= 'Z' ||
                       c >= '0' && c <= '9') goto next_i;

                    // A char that is neither a letter nor a digit can't join anything at the first
                    // or last position, so it ends the word.
                    if(i==0 || i+1==Length) goto go;

                    switch(c)
                        {
                        // These ASCII chars join two parts of a word only when the next char is a
                        // letter or number, so "can't" stays one word while "a--b" stops after
                        // "a".
                        case '\'': // A'B
                        case '#' : // A#B
                        case '&' : // A&B
                        case '-' : // A-B
                        case '^' : // A^B
                        case '_' : // A_B
                        case '`' : // A`B
                        case '~' : // A~B
                            {
                            if(!Pointer[i+1].IsLetterNumber()) goto go;
                            }
                        break;
                        default: goto go;
                        }

                    // Steps past the joiner here; next_i then steps past the following char, which
                    // was already checked.
                    ++i;
                    goto next_i;
                    }

                // Non-ASCII: a letter or number category continues the word.
                var uc=Pointer[i].GetUnicodeCategory();
                if(!uc.IsLetterNumber())
                    {
                    // Modifier symbols and connector punctuation join the word under the same
                    // middle-position and next-char rule as the ASCII joiners.
                    if(i!=0 && i+1!=Length && (uc==UnicodeCategory.ModifierSymbol
                                              ||
                                              uc==UnicodeCategory.ConnectorPunctuation)
                                           && Pointer[i+1].IsLetterNumber())
                        {
                        ++i;
                        }
                    else
                        goto go;
                    }

                next_i:

                if((++i)!=Length) continue;

                go:

                if(i==Length)
                    {
                    // The scan reached the end: the whole remainder is the word and the cursor is
                    // used up.
                    PChar r=this;
                    Pointer=null; Length=0;
                    return r;
                    }

                // A stop char after at least one word char, or any stop when ignoreEmpty is false,
                // ends the scan. The token may then be empty.
                if(!ignoreEmpty || i!=0)
                    {
                    break;
                    }

                // ignoreEmpty with a stop char at index 0: that char is dropped and the scan
                // starts again at the new front. If it was the last char, an empty token is
                // returned.
                if(--Length==0)
                    {
                    PChar r=this;
                    Pointer=null;
                    return r;
                    }

                Pointer+=1;
                }

            // The stop char at i is consumed. "can't stop" returns "can't" and leaves "stop".
            PChar r2 = new PChar(Pointer, i);
            Pointer+=(i+=1);
            Length-=i;
            return r2;
            }

        //====================================================================
        // Comienza en el primer caracter c y lo descarta,
        // Retorna la parte antes del caracter
        // DESCARTA EL CARACTER
        // fn
        public PChar FowardFNPart()
            {
            // Returns the next path segment, split on \ or /, with trailing dots and space-like
            // blanks removed.
            if(Pointer==null) return this;

            int i;
            char* p;

            // Each turn handles one segment; a segment that trims to nothing is skipped and the
            // next one is read.
            while(true)
            {
            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            // Leading and repeated separators are skipped one at a time.
            if(*Pointer=='\\' || *Pointer=='/')
                {
                Pointer+=1;
                --Length;
                continue;
                }

            i=0;
            var l=Length;
            // Index 0 is known not to be a separator, so the search for the end of the segment
            // starts at 1.
            do {} while((++i)!=l && (Pointer[i]!='\\' && Pointer[i]!='/'));

            // p keeps the start of the segment, because Pointer moves past it below.
            p=Pointer;
            // The separator after the segment is consumed together with the segment.
            if(i!=l)
                {
                Pointer+=i+1;
                Length-=i+1;
                }
            else
                {
                // Last segment: the cursor moves to the end and Length becomes 0.
                Pointer+=i;
                Length=0;
                }

            // Scans the segment backward and drops trailing dots and blanks; tab, CR, LF, \0, \v
            // and \f are not in this list and stop the scan.
            while((--i)!=-1)
                {
                switch(p[i])
                    {
                    case '.':
                    {
                        // A dot at index 0, or the second dot of a leading "..", is kept, so "."
                        // and ".." come through whole while "a.." becomes "a".
                        if(i==0 || (i==1 && *p=='.')) goto go;
                        break;
                    }

                    case ' '    :
                    case '\x00A0'   :
                    case '\x0085'   :
                    case '\x1680'   :
                    case '\x2000'   :
                    case '\x2001'   :
                    case '\x2002'   :
                    case '\x2003'   :
                    case '\x2004'   :
                    case '\x2005'   :
                    case '\x2006'   :
                    case '\x2007'   :
                    case '\x2008'   :
                    case '\x2009'   :
                    case '\x200A'   :
                    case '\x202F'   :
                    case '\x2028'   :
                    case '\x2029'   :
                    case '\x3000'   :
                    case '\xFEFF'   :
                    case '\x200B'       : { break; }

                    default: goto go;
                    }
                }

            // i reaches -1 only when the segment held nothing but blanks and dots after index 0,
            // such as " ."; the loop then reads the next segment.
            go: if(i!=-1) break;
            }

            // Length is i+1, the last kept index plus one. "a/b. /c" returns "a" and then "b".
            return new PChar(p, i + 1);
            }


        //====================================================================
        // Busca el primer grupo de espacios
        public PChar FowardBlank()
            {
            // Splits at the first char of the full blank set, which is the same set the flagged
            // version matches with every flag true.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=0;

            do
                {
                switch(Pointer[i])
                    {
                    case '\x20' :
                    case '\x09' :
                    case '\x0d' :
                    case '\x0a' :
                    case '\x00'   :
                    case '\x000B'   :
                    case '\x000C'   :
                    case '\x00A0'   :
                    case '\x0085'   :
                    case '\x1680':
                    case '\x2000':
                    case '\x2001':
                    case '\x2002':
                    case '\x2003':
                    case '\x2004':
                    case '\x2005':
                    case '\x2006':
                    case '\x2007':
                    case '\x2008':
                    case '\x2009':
                    case '\x200A':
                    case '\x202F':
                    case '\x2028':
                    case '\x2029':
                    case '\x3000':
                    case '\xFEFF':
                    case '\x200B'   :  { goto exit; }
                    }
                }
            while((++i)!=Length);

            exit:

            if(i==Length)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            // The blank is consumed; "ab cd" returns "ab" and leaves "cd".
            PChar r2 = new PChar(Pointer, i);
            Pointer+=(i+=1);
            Length-=i;
            return r2;
            }


        //====================================================================
        // Busca el primer grupo de espacios
        public PChar FowardBlankAndChar(char c)
            {
            // Splits at the first blank or at the first c, whichever comes first; the char that
            // stops the scan is consumed.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=0;

            do
                {
                switch(Pointer[i])
                    {
                    case '\x20' :
                    case '\x09' :
                    case '\x0d' :
                    case '\x0a' :
                    case '\x00'   :
                    case '\x000B'   :
                    case '\x000C'   :
                    case '\x00A0'   :
                    case '\x0085'   :
                    case '\x1680':
                    case '\x2000':
                    case '\x2001':
                    case '\x2002':
                    case '\x2003':
                    case '\x2004':
                    case '\x2005':
                    case '\x2006':
                    case '\x2007':
                    case '\x2008':
                    case '\x2009':
                    case '\x200A':
                    case '\x202F':
                    case '\x2028':
                    case '\x2029':
                    case '\x3000':
                    case '\xFEFF':
                    case '\x200B'   :  { goto exit; }
                    }

                // c is checked only after the blank list, so when c is itself a blank the result
                // is the same.
                if(Pointer[i]==c) break;
                }
            while((++i)!=Length);

            exit:

            if(i==Length)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            PChar r2 = new PChar(Pointer, i);
            Pointer+=(i+=1);
            Length-=i;
            return r2;
            }

        //====================================================================
        // Comienza en el último caracter c y lo descarta,
        // Retorna la parte después del caracter
        // DESCARTA EL CARACTER
        public PChar BackwardBlank()
            {
            // Mirror of FowardBlank(): it returns the text after the last blank and keeps the text
            // before it.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=Length;

            while((--i)!=-1)
                {
                switch(Pointer[i])
                    {
                    // \0 has its own case but leads to the same exit as the other blanks.
                    case '\x0000'   : { goto exit; }
                    case '\x20' :
                    case '\x09' :
                    case '\x0d' :
                    case '\x0a' :
                    case '\x000B'   :
                    case '\x000C'   :
                    case '\x00A0'   :
                    case '\x0085'   :
                    case '\x1680':
                    case '\x2000':
                    case '\x2001':
                    case '\x2002':
                    case '\x2003':
                    case '\x2004':
                    case '\x2005':
                    case '\x2006':
                    case '\x2007':
                    case '\x2008':
                    case '\x2009':
                    case '\x200A':
                    case '\x202F':
                    case '\x2028':
                    case '\x2029':
                    case '\x3000':
                    case '\xFEFF':
                    case '\x200B'   :  { goto exit; }
                    }
                }

            exit:

            if(i==-1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            // "ab cd" returns "cd" and leaves "ab".
            PChar r2 = new PChar(Pointer+(i+1), Length-(i+1));
            Length=i;
            return r2;
            }

        //====================================================================
        // Busca el primer grupo de digitos de 0-9
        public PChar FowardNumber(bool  ignoreEmpty)
            {
            // Splits off a run of ASCII digits 0-9; other Unicode digits are not counted.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=0;

            if(ignoreEmpty)
                {
                // Here ignoreEmpty skips every leading char that is not a digit, not only
                // separators.
                do { if(Pointer[i]<='9' && Pointer[i]>='0') break; } while((++i)!=Length);

                if(i==Length)
                    {
                    Pointer=null; Length=0;
                    return this;
                    }

                if(i!=0)
                    {
                    Pointer+=i;
                    Length-=i;
                    }

                if(Length==1)
                    {
                    PChar r=this;
                    Pointer=null; Length=0;
                    return r;
                    }

                i=1;
                }

            // Stops at the first char that is not a digit; without ignoreEmpty, a text starting
            // with a non-digit gives an empty token.
            do { if(Pointer[i]>'9' || Pointer[i]<'0') break; } while((++i)!=Length);

            if(i==Length)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            // The char after the digits is consumed: "ab12cd" with ignoreEmpty returns "12" and
            // leaves "d".
            PChar r3 = new PChar(Pointer, i);
            Pointer+=(i+=1);
            Length-=i;
            return r3;
            }

        //====================================================================
        // Busca el primer grupo de digitos desde el final de 0-9
        public PChar BackwardNumber(bool  ignoreEmpty)
            {
            // Mirror of FowardNumber, taking the last run of digits.
            if(Pointer==null) return this;

            if(Length<1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            int i=Length;

            if(ignoreEmpty)
                {
                // ignoreEmpty drops trailing chars that are not digits.
                do { } while((--i)!=-1 && (Pointer[i]>'9' || Pointer[i]<'0'));

                if(i<1)
                    {
                    if(i==-1)
                        {
                        Pointer=null; Length=0;
                        return this;
                        }

                    PChar r2=new PChar(Pointer, 1);
                    Pointer=null; Length=0;
                    return r2;
                    }

                Length=i+1;
                }

            // Walks back over the digit run.
            do { } while((--i)!=-1 && (Pointer[i]<='9' && Pointer[i]>='0'));

            if(i==-1)
                {
                PChar r=this;
                Pointer=null; Length=0;
                return r;
                }

            // The char before the digits is consumed: "ab12cd" with ignoreEmpty returns "12" and
            // leaves "a".
            PChar r3 = new PChar(Pointer+(i+1), Length-(i+1));
            Length=i;
            return r3;
            }

        //====================================================================
        public PChar Trim()
            {
            // Trims the fixed blank set from both ends and returns a new view; this instance is
            // not changed.
            return new PChar(Pointer, Length, true, true);
            }




        //====================================================================
        public PChar Trim(bool left, bool right)
            {
            // Same blank set, on the chosen ends only.
            return new PChar(Pointer, Length, left, right);
            }


        //====================================================================
        public PChar Trim(bool left,
                          bool right,
                          bool sp,
                          bool lat1,
                          bool uni,
                          bool tab,
                          bool crlf,
                          bool control)
            {
            // Passes the class flags through to the flagged trim constructor.
            return new PChar(Pointer, Length, left, right, sp, lat1, uni, tab, crlf, control);
            }


        //====================================================================
        public PChar Trim(char* pTrim, int lTrim, bool left, bool right)
            {
            // Trims chars of the pTrim/lTrim set; the set must stay valid for the duration of the
            // call.
            return new PChar(Pointer, Length, pTrim, lTrim, left, right);
            }


        //====================================================================
        public PChar RemoveQuotes(RemoveQuotesMode mode,
                                  bool      afterTrimL,
                                  bool      afterTrimR)
            {
            // Returns a new view; the quote-removal constructor does the work and this instance is
            // not changed.
            return new PChar(Pointer, Length, mode, afterTrimL, afterTrimR);
            }


        //====================================================================
        //
        // Operators
        //
        //====================================================================

        //====================================================================
        public static bool operator==(PChar a, PChar b)
            {
            // Equal means the same chars in the same order; two views at different addresses can
            // be equal.
            return a.CompareTo(b)==0;
            }


        //====================================================================
        public static bool operator!=(PChar a, PChar b)
            {
            return !(a.CompareTo(b)==0);
            }


        //====================================================================
        public static bool operator>(PChar a, PChar b)
            {
            // Tests for exactly 1 and -1; this works because CompareTo returns only -1, 0 or 1.
            return a.CompareTo(b)==1;
            }


        //====================================================================
        public static bool operator<(PChar a, PChar b)
            {
            return a.CompareTo(b)==-1;
            }


        //====================================================================
        public static bool operator>=(PChar a, PChar b)
            {
            return !(a.CompareTo(b)==-1);
            }


        //====================================================================
        public static bool operator<=(PChar a, PChar b)
            {
            return !(a.CompareTo(b)==1);
            }


        //====================================================================
        public override int GetHashCode()
            {
            // Hashes Length<<1 bytes because each char is two bytes. The hash depends only on
            // content, which matches the content-based ==.
            return (int)Crypto.Fnv32((byte*)Pointer, Length<<1);
            }


        //====================================================================
        public override bool Equals(object obj)
            {
            // Only a boxed PChar can be equal; any other object, or null, gives false.
            return obj is PChar && Equals((PChar)obj);
            }


        //====================================================================
        public bool Equals(PChar b)
            {
            return CompareTo(b)==0;
            }



        //====================================================================
        public override string ToString()
            {
            // Views with length 0 or less give Others.Empty; otherwise Mutables.Create builds the
            // string from the pointer and Length.
            if(Length<1) return Others.Empty;
            return Mutables.Create(Pointer, Length);
            }


        //====================================================================
        public string ToString(int length)
            {
            // The length argument takes the place of Length, so the caller must keep it inside the
            // text.
            if(length<1) return Others.Empty;
            return Mutables.Create(Pointer, length);
            }


        //====================================================================
        public string ToString(int index, int length)
            {
            if(length<1) return Others.Empty;
            // Starts index chars after Pointer; index+length must stay inside the text.
            return Mutables.Create(Pointer+index, length);
            }



        //============================IComparable<PChar>==========================================
        public int CompareTo(PChar other)
            {
            // The same start address means the shared prefix is identical, so only the lengths
            // decide the order, without reading any chars.
            if(Pointer==other.Pointer)
                {
                if(Length==other.Length) return 0;
                return Length>other.Length ? 1 : -1;
                }

            int iDiff;


            // This view is at least as long, so only other.Length chars are compared.
            if(Length>=other.Length)
                {
                // A result of -1 means no difference in that prefix; any other value is used as
                // the index of the first differing char.
                iDiff=Comp.Compare(Pointer, other.Pointer, other.Length);

                if(iDiff==-1)
                    {
                    // Within this branch, 0 means equal lengths and 1 means this view is longer:
                    // "abc" against "ab" gives 1.
                    return Length<=other.Length ? 0 : 1;
                    }

                // The differing chars are compared by their numeric char values, which is an
                // ordinal order.
                return Pointer[iDiff]<=other.Pointer[iDiff] ? -1 : 1;
                }


            iDiff=Comp.Compare(Pointer, other.Pointer, Length);

            // A shorter view whose chars form the start of the other sorts first: "ab" against
            // "abc" gives -1.
            return (iDiff==-1 || Pointer[iDiff]<other.Pointer[iDiff]) ? -1 : 1;
            }
        }
    }

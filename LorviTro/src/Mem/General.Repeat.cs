/*
 * Unmanaged memory primitives for raw buffers: forward copy, overlap-aware move, zero fill, value
 * fill, and cutting or opening a span inside a buffer. The static constructor runs first and sets
 * values that depend on pointer size: the shift DespVoid, the element size MultPByte, and two
 * address bounds taken from a local variable's address. Each byte-level worker has typed overloads
 * that turn an element count into a byte count by shifting or multiplying, then delegate. Cut is
 * built on Copy and Clean, and Paste on Move and Clean. None of the methods checks pointers or
 * lengths, so callers must own enough writable memory.
 */
using System;

#pragma warning disable CS1591, CS1572, CS1571

namespace LorviTro.Mem {
#region General
public static partial class General
{
  /// <summary>
  /// Limits given as element counts that all come to 2048 bytes: 1024 chars of 2 bytes, 512 ints of
  /// 4 and 256 longs of 8.
  /// </summary>
  public const int MaxStackBytes=2048,
                   MaxStackChars=1024,
                   MaxStackInts=512,
                   MaxStackLongs=256;

  /// <summary>
  /// Set by the static constructor to the pointer count that fits MaxStackBytes: 256 in a 64-bit
  /// process (256 × 8 = 2048) and 512 in a 32-bit one (512 × 4 = 2048).
  /// </summary>
  public static readonly int MaxStackVoids;

  /// <summary>
  /// True when IntPtr.Size is 8. Copy and Move read it to choose 8-byte or 4-byte words in their
  /// 64-byte block loops.
  /// </summary>
  public static readonly bool FrameWork64;

  /// <summary>
  /// Address 131072 bytes above a local of the static constructor, so it is based on the stack of
  /// whichever thread first triggers type initialization.
  /// </summary>
  public unsafe static readonly void *MaximumStack;
  /// <summary>
  /// 524288 bytes below MaximumStack, but never lower than 524288 itself.
  /// </summary>
  public unsafe static readonly void *MinimumStack;

  /// <summary>
  /// DespVoid is log2 of the pointer size (3 for 8 bytes, 2 for 4) and is used as a shift to turn
  /// pointer counts into byte counts. MultPByte is the byte size used for one PByte or PChar
  /// element.
  /// </summary>
  public static readonly int DespVoid,
                             MultPByte;

  /// <summary>
  /// Runs once before first use of General. The members that branch on FrameWork64 or scale by
  /// DespVoid or MultPByte depend on the values set here.
  /// </summary>
  static unsafe General()
  {
    // l first serves as a stack local whose address anchors both bounds, then as scratch for the
    // lower bound.
    long l=0;

    // Example: if l sits at 0x7FF00000, MaximumStack is 0x7FF20000.
    MaximumStack=(void*)((long)&l+131072);

    if(IntPtr.Size==8)
    {
      FrameWork64=true;
      DespVoid=3;
      MaxStackVoids=MaxStackLongs;
      // Subtract 524288 and clamp results at or below 524288 to 524288. With MaximumStack at
      // 1048576 the difference is 524288, which hits the clamp, so MinimumStack becomes 524288.
      l=(long)MaximumStack-524288;
      MinimumStack=l<=524288? (void*)524288 : (void*)l;

      // (1 << 3) + 4 = 12 bytes per PByte or PChar element in a 64-bit process.
      MultPByte=(sizeof(byte)<<3)+sizeof(int);
    }
    else
    {
      FrameWork64=false;
      DespVoid=2;
      MaxStackVoids=MaxStackInts;
      // Same arithmetic as the 64-bit branch, done through int casts of the address.
      l=(int)MaximumStack-524288;
      MinimumStack=l<=524288? (void*)524288 : (void*)((int)l);

      // (1 << 2) + 4 = 8 bytes per PByte or PChar element in a 32-bit process.
      MultPByte=(sizeof(byte)<<2)+sizeof(int);
    }
  }

/******************************************
 ***         Métodos de Bytes/Int32     ***
 ******************************************/
public unsafe static void Copy(byte* po,byte* pd,int l)
{
  // Identical pointers leave nothing to copy. Otherwise the copy runs front to back, so
  // overlapping ranges come out right only when pd is below po; Move covers the other case.
  if(po==pd)
    return;

  // Bulk phase: each pass copies 64 bytes, as sixteen ints on 32-bit or eight longs on 64-bit, and
  // stops once fewer than 64 remain. Example: l=100 runs once, leaving l=36.
  if(l>=sizeof(byte)<<6)
  {
    if(!FrameWork64)
    {
      do
      {
        *((int*)pd)=*((int*)po);
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        *((int*)(pd+=0x04))=*((int*)(po+=0x04));
        // Every store but the first advances the pointers beforehand, so this final step puts both
        // pointers past the 64-byte block.
        pd+=0x04;po+=0x04;
      }while((l-=sizeof(byte)<<6)>=sizeof(byte)<<6);
    }
    else
    {
      do
      {
        *((long*)pd)=*((long*)po);
        *((long*)(pd+=0x08))=*((long*)(po+=0x08));
        *((long*)(pd+=0x08))=*((long*)(po+=0x08));
        *((long*)(pd+=0x08))=*((long*)(po+=0x08));
        *((long*)(pd+=0x08))=*((long*)(po+=0x08));
        *((long*)(pd+=0x08))=*((long*)(po+=0x08));
        *((long*)(pd+=0x08))=*((long*)(po+=0x08));
        *((long*)(pd+=0x08))=*((long*)(po+=0x08));
        // Same final step for the 8-byte variant.
        pd+=0x08;po+=0x08;
      }while((l-=sizeof(byte)<<6)>=sizeof(byte)<<6);
    }
  }
  // Tail phase: l is now below 64, and each set bit copies that many bytes, largest first.
  // Continuing l=36, bit 32 copies four longs and bit 4 copies one int. Zero or negative l copies
  // nothing.
  if(l>0)
  {
    if((l&(sizeof(byte)<<5))!=0)
    {
      *((long*)pd)=*((long*)po);
      *((long*)(pd+=0x08))=*((long*)(po+=0x08));
      *((long*)(pd+=0x08))=*((long*)(po+=0x08));
      *((long*)(pd+=0x08))=*((long*)(po+=0x08));
      pd+=0x08;po+=0x08;
    }
    if((l&(sizeof(byte)<<4))!=0)
    {
      *((long*)pd)=*((long*)po);
      *((long*)(pd+=0x08))=*((long*)(po+=0x08));
      pd+=0x08;po+=0x08;
    }
    if((l&(sizeof(byte)<<3))!=0)
    {
      *((long*)pd)=*((long*)po);
      pd+=0x08;po+=0x08;
    }
    if((l&(sizeof(byte)<<2))!=0)
    {
      *((int*)pd)=*((int*)po);
      pd+=0x04;po+=0x04;
    }
    if((l&(sizeof(byte)<<1))!=0)
    {
      *((short*)pd)=*((short*)po);
      pd+=0x02;po+=0x02;
    }
    if((l&sizeof(byte))!=0)
      *pd=*po;
  }
}

/// <summary>
/// The typed overloads scale an element count to bytes: shift by 1, 2 or 3 for 2-, 4- and 8-byte
/// types, multiply by MultPByte for PByte and PChar, and shift by DespVoid for pointers.
/// </summary>
public unsafe static void Copy(sbyte* po,sbyte* pd,int l)
  {Copy((byte*)po,(byte*)pd,l);}

public unsafe static void Copy(ushort* po,ushort* pd,int l)
  {Copy((byte*)po,(byte*)pd,l<<1);}

public unsafe static void Copy(short* po,short* pd,int l)
  {Copy((byte*)po,(byte*)pd,l<<1);}

public unsafe static void Copy(char* po,char* pd,int l)
  {Copy((byte*)po,(byte*)pd,l<<1);}

public unsafe static void Copy(uint* po,uint* pd,int l)
  {Copy((byte*)po,(byte*)pd,l<<2);}

public unsafe static void Copy(int* po,int* pd,int l)
  {Copy((byte*)po,(byte*)pd,l<<2);}

public unsafe static void Copy(ulong* po,ulong* pd,int l)
  {Copy((byte*)po,(byte*)pd,l<<3);}

public unsafe static void Copy(PByte* po,PByte* pd,int l)
  {Copy((byte*)po,(byte*)pd,l*MultPByte);}

public unsafe static void Copy(PChar* po,PChar* pd,int l)
  {Copy((byte*)po,(byte*)pd,l*MultPByte);}

public unsafe static void Copy(long* po,long* pd,int l)
  {Copy((byte*)po,(byte*)pd,l<<3);}

public unsafe static void Copy(void** po,void** pd,int l)
  {Copy((byte*)po,(byte*)pd,l<<DespVoid);}


public unsafe static void Move(byte* po,byte* pd,int l)
{
  // When the destination is at or below the source, a forward Copy cannot overwrite bytes it has
  // not yet read, so Copy is reused.
  if(po>=pd)
  {
    Copy(po,pd,l);
    return;
  }

  // Otherwise the destination overlaps from above, so both pointers start at the end and the copy
  // runs backwards. Example: po=100, pd=104, l=6 copies bytes 102..105 to 106..109 before copying
  // 100..101 to 104..105, so 104..105 are read before they are overwritten.
  po+=l;
  pd+=l;

  // Same 64-byte blocks as Copy, walked downward. No adjustment is needed after the block because
  // each store here decrements first.
  if(l>=sizeof(byte)<<6)
  {
    if(!FrameWork64)
    {
      do
      {
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
        *((int*)(pd-=0x04))=*((int*)(po-=0x04));
      }while((l-=sizeof(byte)<<6)>=sizeof(byte)<<6);
    }
    else
    {
      do
      {
        *((long*)(pd-=0x08))=*((long*)(po-=0x08));
        *((long*)(pd-=0x08))=*((long*)(po-=0x08));
        *((long*)(pd-=0x08))=*((long*)(po-=0x08));
        *((long*)(pd-=0x08))=*((long*)(po-=0x08));
        *((long*)(pd-=0x08))=*((long*)(po-=0x08));
        *((long*)(pd-=0x08))=*((long*)(po-=0x08));
        *((long*)(pd-=0x08))=*((long*)(po-=0x08));
        *((long*)(pd-=0x08))=*((long*)(po-=0x08));
      }while((l-=sizeof(byte)<<6)>=sizeof(byte)<<6);
    }
  }
  // Remaining bits are handled from 32 down to 1, each chunk landing just below the previous one.
  if(l>0)
  {
    if((l&(sizeof(byte)<<5))!=0)
    {
      *((long*)(pd-=0x08))=*((long*)(po-=0x08));
      *((long*)(pd-=0x08))=*((long*)(po-=0x08));
      *((long*)(pd-=0x08))=*((long*)(po-=0x08));
      *((long*)(pd-=0x08))=*((long*)(po-=0x08));
    }
    if((l&(sizeof(byte)<<4))!=0)
    {
      *((long*)(pd-=0x08))=*((long*)(po-=0x08));
      *((long*)(pd-=0x08))=*((long*)(po-=0x08));
    }
    if((l&(sizeof(byte)<<3))!=0)
    {
      *((long*)(pd-=0x08))=*((long*)(po-=0x08));
    }
    if((l&(sizeof(byte)<<2))!=0)
    {
      *((int*)(pd-=0x04))=*((int*)(po-=0x04));
    }
    if((l&(sizeof(byte)<<1))!=0)
    {
      *((short*)(pd-=0x02))=*((short*)(po-=0x02));
    }
    if((l&sizeof(byte))!=0)
      *(--pd)=*(--po);
  }
}

public unsafe static void Move(sbyte* po,sbyte* pd,int l)
  {Move((byte*)po,(byte*)pd,l);}

public unsafe static void Move(ushort* po,ushort* pd,int l)
  {Move((byte*)po,(byte*)pd,l<<1);}

public unsafe static void Move(short* po,short* pd,int l)
  {Move((byte*)po,(byte*)pd,l<<1);}

public unsafe static void Move(char* po,char* pd,int l)
  {Move((byte*)po,(byte*)pd,l<<1);}

public unsafe static void Move(uint* po,uint* pd,int l)
  {Move((byte*)po,(byte*)pd,l<<2);}

public unsafe static void Move(int* po,int* pd,int l)
  {Move((byte*)po,(byte*)pd,l<<2);}

public unsafe static void Move(ulong* po,ulong* pd,int l)
  {Move((byte*)po,(byte*)pd,l<<3);}

public unsafe static void Move(PByte* po,PByte* pd,int l)
  {Move((byte*)po,(byte*)pd,l*MultPByte);}

public unsafe static void Move(PChar* po,PChar* pd,int l)
  {Move((byte*)po,(byte*)pd,l*MultPByte);}

public unsafe static void Move(long* po,long* pd,int l)
  {Move((byte*)po,(byte*)pd,l<<3);}

public unsafe static void Move(void** po,void** pd,int l)
  {Move((byte*)po,(byte*)pd,l<<DespVoid);}


public unsafe static void Clean(byte* p,int l)
{
  // Zeroes with 8-byte stores in 64-byte passes whatever FrameWork64 says, then clears the
  // remainder bit by bit as Copy does. An l of zero or less writes nothing.
  if(l>=sizeof(byte)<<6)
  {
    do
    {
      *((long*)p)=(long)0;
      *((long*)(p+=0x08))=(long)0;
      *((long*)(p+=0x08))=(long)0;
      *((long*)(p+=0x08))=(long)0;
      *((long*)(p+=0x08))=(long)0;
      *((long*)(p+=0x08))=(long)0;
      *((long*)(p+=0x08))=(long)0;
      *((long*)(p+=0x08))=(long)0;
      p+=0x08;
    }while((l-=sizeof(byte)<<6)>=sizeof(byte)<<6);
  }
  if(l>0)
  {
    if((l&(sizeof(byte)<<5))!=0)
    {
      *((long*)p)=(long)0;
      *((long*)(p+=0x08))=(long)0;
      *((long*)(p+=0x08))=(long)0;
      *((long*)(p+=0x08))=(long)0;
      p+=0x08;
    }
    if((l&(sizeof(byte)<<4))!=0)
    {
      *((long*)p)=(long)0;
      *((long*)(p+=0x08))=(long)0;
      p+=0x08;
    }
    if((l&(sizeof(byte)<<3))!=0)
    {
      *((long*)p)=(long)0;
      p+=0x08;
    }
    if((l&(sizeof(byte)<<2))!=0)
    {
      *((int*)p)=(int)0;
      p+=0x04;
    }
    if((l&(sizeof(byte)<<1))!=0)
    {
      *((short*)p)=(short)0;
      p+=0x02;
    }
    if((l&sizeof(byte))!=0)
      *p=(byte)0;
  }
}

public unsafe static void Clean(sbyte* p,int l)
  {Clean((byte*)p,l);}

public unsafe static void Clean(ushort* p,int l)
  {Clean((byte*)p,l<<1);}

public unsafe static void Clean(short* p,int l)
  {Clean((byte*)p,l<<1);}

public unsafe static void Clean(char* p,int l)
  {Clean((byte*)p,l<<1);}

public unsafe static void Clean(uint* p,int l)
  {Clean((byte*)p,l<<2);}

public unsafe static void Clean(int* p,int l)
  {Clean((byte*)p,l<<2);}

public unsafe static void Clean(ulong* p,int l)
  {Clean((byte*)p,l<<3);}

public unsafe static void Clean(PByte* p,int l)
  {Clean((byte*)p,l*MultPByte);}

public unsafe static void Clean(PChar* p,int l)
  {Clean((byte*)p,l*MultPByte);}

public unsafe static void Clean(long* p,int l)
  {Clean((byte*)p,l<<3);}

public unsafe static void Clean(void** p,int l)
  {Clean((byte*)p,l<<DespVoid);}


public unsafe static void Fill(long* p,int l,long fill)
{
  // l counts longs, not bytes. Eight are stored per pass while at least eight remain, and the
  // switch writes the last 0 to 7. For l=19, two passes write 16 and case 3 writes the rest. Zero
  // or negative l writes nothing.
  if(l>=0x08)
  do
  {
    *p=fill;
    *(p+1)=fill;
    *(p+2)=fill;
    *(p+3)=fill;
    *(p+4)=fill;
    *(p+5)=fill;
    *(p+6)=fill;
    *(p+7)=fill;
    p+=0x08;
  }while((l-=0x08)>=0x08);

  switch(l)
  {
    case 1:
      *p=fill;
      break;
    case 2:
      *p=fill;
      *(p+1)=fill;
      break;
    case 3:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      break;
    case 4:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      *(p+3)=fill;
      break;
    case 5:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      *(p+3)=fill;
      *(p+4)=fill;
      break;
    case 6:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      *(p+3)=fill;
      *(p+4)=fill;
      *(p+5)=fill;
      break;
    case 7:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      *(p+3)=fill;
      *(p+4)=fill;
      *(p+5)=fill;
      *(p+6)=fill;
      break;
  }
}

public unsafe static void Fill(PByte* p,int l,PByte fill)
{
  // Same scheme as the long version, with l counting PByte elements and each store copying one
  // whole PByte value.
  if(l>=0x08)
  do
  {
    *p=fill;
    *(p+1)=fill;
    *(p+2)=fill;
    *(p+3)=fill;
    *(p+4)=fill;
    *(p+5)=fill;
    *(p+6)=fill;
    *(p+7)=fill;
    p+=0x08;
  }while((l-=0x08)>=0x08);

  switch(l)
  {
    case 1:
      *p=fill;
      break;
    case 2:
      *p=fill;
      *(p+1)=fill;
      break;
    case 3:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      break;
    case 4:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      *(p+3)=fill;
      break;
    case 5:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      *(p+3)=fill;
      *(p+4)=fill;
      break;
    case 6:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      *(p+3)=fill;
      *(p+4)=fill;
      *(p+5)=fill;
      break;
    case 7:
      *p=fill;
      *(p+1)=fill;
      *(p+2)=fill;
      *(p+3)=fill;
      *(p+4)=fill;
      *(p+5)=fill;
      *(p+6)=fill;
      break;
  }
}

/// <summary>
/// Each overload reinterprets the element type and the fill value as a same-size type and reuses
/// that worker, so l stays an element count.
/// </summary>
public unsafe static void Fill(sbyte* p,int l,sbyte fill)
  {Fill((byte*)p,l,(byte)fill);}

public unsafe static void Fill(ushort* p,int l,ushort fill)
  {Fill((char*)p,l,(char)fill);}

public unsafe static void Fill(short* p,int l,short fill)
  {Fill((char*)p,l,(char)fill);}

public unsafe static void Fill(uint* p,int l,uint fill)
  {Fill((int*)p,l,(int)fill);}

public unsafe static void Fill(ulong* p,int l,ulong fill)
  {Fill((long*)p,l,(long)fill);}

/// <summary>
/// The PChar value is read through a PByte pointer to the local fill. This relies on both types
/// having the same layout, which the shared MultPByte scaling also assumes.
/// </summary>
public unsafe static void Fill(PChar* p,int l,PChar fill)
  {Fill((PByte*)p,l,*(PByte*)&fill);}



/// <summary>
/// These overloads convert only the pattern length lr to bytes; p, pr, tot and noCopStack go to the
/// byte overload as given.
/// </summary>
public unsafe static void Fill(sbyte* p,sbyte* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr,tot,noCopStack);}

public unsafe static void Fill(ushort* p,ushort* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr<<1,tot,noCopStack);}

public unsafe static void Fill(short* p,short* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr<<1,tot,noCopStack);}

public unsafe static void Fill(char* p,char* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr<<1,tot,noCopStack);}

public unsafe static void Fill(uint* p,uint* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr<<2,tot,noCopStack);}

public unsafe static void Fill(int* p,int* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr<<2,tot,noCopStack);}

public unsafe static void Fill(ulong* p,ulong* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr<<3,tot,noCopStack);}

public unsafe static void Fill(PByte* p,PByte* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr*MultPByte,tot,noCopStack);}

public unsafe static void Fill(PChar* p,PChar* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr*MultPByte,tot,noCopStack);}

public unsafe static void Fill(long* p,long* pr,int lr,int tot,bool noCopStack)
  {Fill((byte*)p,(byte*)pr,lr<<3,tot,noCopStack);}


public unsafe static void Cut(byte* p,int l,int iCut,int lCut,bool clean)
{
  // Closes the gap by copying the bytes after the removed span down over it: p is advanced to iCut
  // and l becomes the tail length l-iCut-lCut. A forward Copy is right here because the source
  // lies above the destination. Example: l=10, iCut=2, lCut=3 copies the 5 bytes at 5..9 to 2..6.
  Copy((p+=iCut)+lCut,p,(l-=iCut+lCut));
  // With clean set, the lCut stale bytes at the end are zeroed. In the example p+l is byte 7, so
  // bytes 7..9 are cleared.
  if(clean)
    Clean(p+l,lCut);
}

/// <summary>
/// Typed Cut overloads scale l, iCut and lCut alike, so all three are element counts.
/// </summary>
public unsafe static void Cut(sbyte* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l,iCut,lCut,clean);}

public unsafe static void Cut(ushort* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l<<1,iCut<<1,lCut<<1,clean);}

public unsafe static void Cut(short* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l<<1,iCut<<1,lCut<<1,clean);}

public unsafe static void Cut(char* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l<<1,iCut<<1,lCut<<1,clean);}

public unsafe static void Cut(uint* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l<<2,iCut<<2,lCut<<2,clean);}

public unsafe static void Cut(int* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l<<2,iCut<<2,lCut<<2,clean);}

public unsafe static void Cut(ulong* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l<<3,iCut<<3,lCut<<3,clean);}

public unsafe static void Cut(PByte* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l*MultPByte,iCut*MultPByte,lCut*MultPByte,clean);}

public unsafe static void Cut(PChar* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l*MultPByte,iCut*MultPByte,lCut*MultPByte,clean);}

public unsafe static void Cut(long* p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l<<3,iCut<<3,lCut<<3,clean);}

public unsafe static void Cut(void** p,int l,int iCut,int lCut,bool clean)
  {Cut((byte*)p,l<<DespVoid,iCut<<DespVoid,lCut<<DespVoid,clean);}


public unsafe static void Paste(byte* p,int l,int iInsert,int lInsert,bool clean)
{
  // Opens a gap of lInsert at iInsert by shifting the l-iInsert bytes from iInsert upward. The
  // destination lies above the source, so Move copies backwards. The buffer must hold l+lInsert
  // bytes. Example: l=10, iInsert=4, lInsert=3 moves bytes 4..9 to 7..12 and needs 13 bytes.
  Move(p+iInsert,p+iInsert+lInsert,l-iInsert);
  // With clean set the gap is zeroed. Otherwise it still holds the old bytes from iInsert to
  // iInsert+lInsert-1 for the caller to overwrite.
  if(clean)
    Clean(p+iInsert,lInsert);
}

/// <summary>
/// Typed Paste overloads scale l, iInsert and lInsert alike, so all three are element counts.
/// </summary>
public unsafe static void Paste(sbyte* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l,iInsert,lInsert,clean);}

public unsafe static void Paste(ushort* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l<<1,iInsert<<1,lInsert<<1,clean);}

public unsafe static void Paste(short* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l<<1,iInsert<<1,lInsert<<1,clean);}

public unsafe static void Paste(char* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l<<1,iInsert<<1,lInsert<<1,clean);}

public unsafe static void Paste(uint* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l<<2,iInsert<<2,lInsert<<2,clean);}

public unsafe static void Paste(int* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l<<2,iInsert<<2,lInsert<<2,clean);}

public unsafe static void Paste(ulong* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l<<3,iInsert<<3,lInsert<<3,clean);}

public unsafe static void Paste(PByte* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l*MultPByte,iInsert*MultPByte,lInsert*MultPByte,clean);}

public unsafe static void Paste(PChar* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l*MultPByte,iInsert*MultPByte,lInsert*MultPByte,clean);}

public unsafe static void Paste(long* p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l<<3,iInsert<<3,lInsert<<3,clean);}

public unsafe static void Paste(void** p,int l,int iInsert,int lInsert,bool clean)
  {Paste((byte*)p,l<<DespVoid,iInsert<<DespVoid,lInsert<<DespVoid,clean);}
}
#endregion
}

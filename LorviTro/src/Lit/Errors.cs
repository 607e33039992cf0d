namespace LorviTro.Lit
{
    /// <summary>
    /// Error messages used by the library when throwing exceptions.
    /// </summary>
    public static partial class Errors
    {
        /// <summary>
        /// The array has no elements.
        /// </summary>
        public static readonly string ARRAY_EMPTY = "The array is empty.";
        /// <summary>
        /// The array and the pointer refer to overlapping or inconsistent memory.
        /// </summary>
        public static readonly string ARRAY_POINTER_ERROR = "The pointer does not refer to a valid position of the array.";
        /// <summary>
        /// The destination array is too small.
        /// </summary>
        public static readonly string ARRAY_SMALL_DEST = "The destination array is too small to hold the items.";
        /// <summary>
        /// The value is too big.
        /// </summary>
        public static readonly string BIG_VALUE = "The value is too big.";
        /// <summary>
        /// The code pages of the collections are not compatible.
        /// </summary>
        public static readonly string COL_CP_INCOMP = "The code pages of the collections are incompatible.";
        /// <summary>
        /// The format of the collection is invalid.
        /// </summary>
        public static readonly string COL_FMT_INV = "The format of the collection data is invalid.";
        /// <summary>
        /// The format of the collection data is out of range.
        /// </summary>
        public static readonly string COL_FMT_RANGE = "The collection data is out of the valid range.";
        /// <summary>
        /// Latin 1 code page is not supported.
        /// </summary>
        public static readonly string CP_L1_UNSUPPORTED = "The Latin 1 code page (1252) is not supported by this system.";
        /// <summary>
        /// No Unicode translation for a character.
        /// </summary>
        public static readonly string CP_NO_UNI_TRANS = "No mapping for the Unicode character exists in the target code page.";
        /// <summary>
        /// Wrong number of CSV items.
        /// </summary>
        public static readonly string CSV_ITEMS = "The number of CSV items is invalid.";
        /// <summary>
        /// The destination is smaller than the source.
        /// </summary>
        public static readonly string DEST_MINOR = "The destination is smaller than required.";
        /// <summary>
        /// Format: the code page {0} is not supported.
        /// </summary>
        public static readonly string FMT_CP_UNSUPPORTED = "The code page {0} is not supported.";
        /// <summary>
        /// Format: a Win32 function ({0}) failed with the error code ({1}).
        /// </summary>
        public static readonly string FORMAT_WIN32_GETLASTERROR = "The Win32 function {0} failed with error code {1}.";
        /// <summary>
        /// Invalid combination of flags.
        /// </summary>
        public static readonly string INVALID_COMBINATION = "The combination of flags is invalid.";
        /// <summary>
        /// Invalid enumeration value.
        /// </summary>
        public static readonly string INVALID_ENUM = "The enumeration value is invalid.";
        /// <summary>
        /// Invalid key.
        /// </summary>
        public static readonly string INVALID_KEY = "The key is invalid.";
        /// <summary>
        /// Invalid parameter.
        /// </summary>
        public static readonly string INVALID_PARAMETER = "A parameter is invalid.";
        public static readonly string INTERNAL_ERROR = "Internal error.";
        /// <summary>
        /// Invalid time.
        /// </summary>
        public static readonly string INVALID_TIME = "The time is invalid.";
        /// <summary>
        /// The string read from the INI file is too big.
        /// </summary>
        public static readonly string IR_BIG_STRING = "The string read from the initialization file is too big.";
        /// <summary>
        /// The INI file name is not valid for the code page.
        /// </summary>
        public static readonly string IR_CP_BAD_FILE_NAME = "The file name cannot be represented in the code page.";
        /// <summary>
        /// The code page is not supported for INI reading.
        /// </summary>
        public static readonly string IR_CP_UNSUPPORTED = "The code page is not supported for reading initialization files.";
        /// <summary>
        /// The right margin can not be less than the left margin.
        /// </summary>
        public static readonly string LR_NO_MINOR_LF = "The right limit cannot be less than the left limit.";
        /// <summary>
        /// The value is less than one.
        /// </summary>
        public static readonly string MINOR_ONE = "The value is less than one.";
        /// <summary>
        /// The value is less than one or negative.
        /// </summary>
        public static readonly string MINOR_ONE_NEGATIVE = "The value is negative or less than one.";
        /// <summary>
        /// The minimum is greater than the maximum.
        /// </summary>
        public static readonly string MIN_MAJOR_MAX = "The minimum value is greater than the maximum value.";
        /// <summary>
        /// The value is negative.
        /// </summary>
        public static readonly string NEGATIVE = "The value cannot be negative.";
        /// <summary>
        /// The value is negative or beyond the end of the array.
        /// </summary>
        public static readonly string NEGATIVE_OR_SUPERIOR_ARRAY = "The value is negative or greater than the length of the array.";
        /// <summary>
        /// The object is null.
        /// </summary>
        public static readonly string NULL_OBJECT = "The object cannot be null.";
        /// <summary>
        /// The pointer is null.
        /// </summary>
        public static readonly string NULL_POINTER = "The pointer cannot be null.";
        /// <summary>
        /// The string is null.
        /// </summary>
        public static readonly string NULL_STRING = "The string cannot be null.";
        /// <summary>
        /// Source and destination pointers are equal.
        /// </summary>
        public static readonly string PC_EQUAL_PD = "The source and destination pointers cannot be the same.";
        /// <summary>
        /// The process heap handle is zero.
        /// </summary>
        public static readonly string PROCHEAP_ZERO = "The process heap could not be obtained.";
        /// <summary>
        /// The temporary array used to read the stream is the list buffer itself.
        /// </summary>
        public static readonly string SER_STREAM_P_EQUAL_ARRAY = "The temporary array cannot be the same as the collection array.";
        /// <summary>
        /// The string is empty.
        /// </summary>
        public static readonly string STRING_EMPTY = "The string cannot be empty.";
        /// <summary>
        /// Format: compacting the heap failed with error {0}.
        /// </summary>
        public static readonly string STR_FORMAT_HEAP_COMPACT = "Compacting the heap failed with error code {0}.";
        /// <summary>
        /// Format: unable to allocate {0} bytes.
        /// </summary>
        public static readonly string STR_FORMAT_OUT_OF_MEMORY = "Not enough memory to allocate {0} bytes.";
        /// <summary>
        /// The value is greater than the length of the array.
        /// </summary>
        public static readonly string SUPERIOR_ARRAY = "The value is greater than the length of the array.";
        /// <summary>
        /// Unexpected error.
        /// </summary>
        public static readonly string UNEXPECTED = "An unexpected error has occurred.";
    }
}

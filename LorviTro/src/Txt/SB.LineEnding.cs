/*
 * These constructors and the Unix property store the line-ending choice as bits in _flags. The
 * constructors mark the format explicit and may add the exact-append and Unix bits. When the
 * explicit bit is set, the getter answers from the bits alone. Otherwise it inspects the text and
 * sets the explicit bit, so later reads skip the scan.
 */
using LorviTro.Lit;

namespace LorviTro.Txt {
    public sealed unsafe partial class SB {
        // Bits of _flags: 256 is the exact-append bit that SB.cs tests; the line-ending bits follow it.
        const uint _FlagAppEx = 256, _FlagExplicitFormat = 512, _FlagUseUnix = 1024;
        // Position returned by the searches when nothing is found.
        const int _NPOS = -1;
        /// <summary>
        /// Copy of the chars in use, see <see cref="GetCopy()"/>.
        /// </summary>
        public char[] ArrayCopy { get { return GetCopy(_size); } }
        /// <summary>
        /// Creates a ne empty SB instance.
        /// </summary>
        ///<param name="cap">Capacity for the instance.</param>
        ///<param name="appendExact">States if you want to keep the capacity that was set.</param>
        ///<param name="unix">States the end of the line chracter set to parse.</param>
        public SB(int cap, bool appendExact, bool unix)
            : this(cap) {
            // Plain assignment replaces whatever _flags the this(cap) call left. The optional bits
            // are then added with +=, which acts as a bitwise OR only while each flag is a
            // distinct bit not already set.
            _flags = _FlagExplicitFormat;
            if (appendExact) _flags += _FlagAppEx;
            if (unix) _flags += _FlagUseUnix;
        }
        /// <summary>
        /// Creates a new empty SB instance.
        /// </summary>
        ///<param name="appendExact">States if you want to keep the capacity that was set.</param>
        ///<param name="unix">States the end of the line chracter set to parse.</param>
        public SB(bool appendExact, bool unix) {
            _flags = _FlagExplicitFormat;
            if (appendExact) _flags += _FlagAppEx;
            if (unix) _flags += _FlagUseUnix;
        }
        /// <summary>
        /// Gets/Sets the prefered end of the line string to use with the instance.
        /// </summary>
        public bool Unix {
            get {
                // Only the explicit and Unix bits pick the case. Once explicit is set, the Unix
                // bit alone decides the answer.
                switch (_flags & (_FlagExplicitFormat | _FlagUseUnix)) {
                    case _FlagExplicitFormat: return false;
                    case _FlagExplicitFormat | _FlagUseUnix: return true;
                    default:
                        // Without an explicit choice, any carriage return means Windows endings;
                        // otherwise any line feed means Unix, and text with neither falls back to
                        // Windows. Because these branches write _flags, reading Unix can change
                        // the object's state.
                        if (LastIndexOf('\r') != -1) {
                            _flags |= _FlagExplicitFormat;
                            return false;
                        }
                        else if (LastIndexOf('\n') != -1) {
                            _flags |= _FlagExplicitFormat | _FlagUseUnix;
                            return true;
                        }
                        else {
                            _flags |= _FlagExplicitFormat;
                            return false;
                        }
                }
            }
            set {
                // Setting true sets both bits. Setting false clears the Unix bit if it is present,
                // or otherwise marks the format explicit.
                if (value) {
                    _flags |= _FlagExplicitFormat | _FlagUseUnix;
                }
                else if ((_flags & _FlagUseUnix) != 0) _flags &= ~_FlagUseUnix;
                else _flags |= _FlagExplicitFormat;
            }
        }
    }
}

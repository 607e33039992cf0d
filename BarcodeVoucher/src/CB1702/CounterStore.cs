/*
 * Holds two process-wide tables of integer counts keyed by text; the fields are static, so every
 * caller reads and updates the same two dictionaries.
 */
namespace CB1702 {
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Drawing.Printing;
    using System.Linq.Expressions;
    using System.Net.Sockets;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using LorviTro;
    using LorviTro.com.Controles;
    using LorviTro.com.Rutinas;
    using LorviTro.Img;
    
    internal class CounterStore {
        #region Fields
		
        /// <summary>
        /// No comparer is given, so keys match only by exact, case-sensitive text.
        /// </summary>
        internal static Dictionary<string, int> Counters;
		
        internal static Dictionary<string, int> Totals;
		
        #endregion
    }
}

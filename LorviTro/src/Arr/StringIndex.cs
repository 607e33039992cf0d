/*
 * Holds one shared static string-to-int dictionary, internal to the assembly.
 */
using System.Collections.Generic;

class StringIndex
{
  internal static Dictionary<string, int> Map;
}

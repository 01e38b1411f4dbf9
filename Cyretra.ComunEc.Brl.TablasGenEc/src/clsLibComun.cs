/*
 * Returns a split line's column at valIndex, or an empty string when the array is null or too
 * short.
 */
using System;

namespace Cyretra.ComunEc.Brl.TablasGenEc
{
    public class clsLibComun
    {
        public String ObtenerItemStringSiExisteColumna(string[] items, int valIndex)
        {
            if (items != null && valIndex < items.Length)
            {
                return items[valIndex];
            }
            else
            {
                return "";
            }
        }

    }
}

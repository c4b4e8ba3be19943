/*
 * Plain data holder for one piece of a printed line: its text, font, colour and settings.
 */
using System.Drawing.Printing;
using System.Drawing;


namespace Печать6
{
    public class Строчка1   //элемент печатаемой строчки
    {
        public string текст;
        public Font шрифт;
        public Color кисти;
        public int вывод;
        public НапрСтр1 напрСтр;

        /// <summary>
        /// Only field given a starting value; текст and шрифт start as null.
        /// </summary>
        public decimal межбук = 5.90m;
    }

}

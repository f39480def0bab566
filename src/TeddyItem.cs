/*
 * Pairs a teddy attribute with an integer value; both are set only by the constructor and exposed
 * through read-only properties.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;

namespace FindTeddy
{
    public class TeddyItem
    {
        private TeddyAttribute attr;
        private int value;
        public TeddyAttribute Attr
        {
            get { return attr; }
        }
        public int Value
        {
            get { return value; }
        }
        public TeddyItem(TeddyAttribute a, int v)
        {
            attr = a;
            value = v;
        }
    }
}

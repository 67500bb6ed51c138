/*
 * Abstract Form for framed graphic content, requiring each subclass to supply settable lock flags
 * and a URI string.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Graphic Shape Form (Table, OleObject)
    public abstract class Graphic : Form
    {
        public abstract Flag<eLockType> Locks
        {
            get;
            set;
        }


        // Graphic
        public abstract string Uri
        {
            get;
            set;
        }
    }
}

/*
 * Wraps one Graphic as a Form and forwards the identity, visibility, description, transformation
 * and lock properties to it, so reading or writing them on the frame reads or changes the wrapped
 * graphic. Disposing the frame disposes the graphic first and then the Form base, guarded so that
 * repeated calls do nothing.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Graphic Shape Form(Table, OleObject)
    public sealed class GraphicFrame : Form
    {
        /// <summary>
        /// The frame keeps no value of its own; the wrapped graphic holds Id and each of the other
        /// forwarded properties.
        /// </summary>
        public override int Id
        {
            get { return Graphic.Id; }
            set { Graphic.Id = value; }
        }

        public override string Name
        {
            get { return Graphic.Name; }
            set { Graphic.Name = value; }
        }

        public override bool? Hidden
        {
            get { return Graphic.Hidden; }
            set { Graphic.Hidden = value; }
        }

        public override string Desc
        {
            get { return Graphic.Desc; }
            set { Graphic.Desc = value; }
        }

        public override Transformation Transformation
        {
            get { return Graphic.Transformation; }
            set { Graphic.Transformation = value; }
        }

        private bool isDisposed = false;
        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the graphic is disposed at most once per
            // frame.
            if (isDisposed)
                return;

            if (disposing)
            {
                (Graphic as IDisposable).Dispose();

                base.Dispose(disposing);
            }

            isDisposed = true;
        }

        public Flag<eLockType> Locks
        {
            get { return Graphic.Locks; }
            set { Graphic.Locks = value; }
        }

        private readonly Graphic graphic;
        public Graphic Graphic
        {
            get { return graphic; }
        }

        private GraphicFrame(Graphic graphic)
        {
            Debug.AssertThrow(graphic != null, ErrorCode.Argument);

            this.graphic = graphic;
        }

        public static GraphicFrame Create(Graphic graphic)
        {
            return new GraphicFrame(graphic);
        }
    }
}

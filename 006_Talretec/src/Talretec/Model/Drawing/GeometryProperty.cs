/*
 * Kinds of adjust handles and guide lists, plus the Adjust interface reporting its kind.
 */
using System;

using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
  public enum eAdjustType
  {
    ahXY,
    ahPolar
  }

  public enum eGuideType
  {
    avLst,
    gdLst
  }

  public interface Adjust
  {
    eAdjustType Type { get;}
  }
}

using HslAppModule;

namespace Hsl.Actor.Shape {
  //------------------------------------------------------------------------
  /// <summary>도형 가운데맞춤을 실행하는 명령 Widget에 대한 Actor</summary>
  class AlignMiddleActor : HslActor {
    /// <summary>
    /// Declares no behavior of its own; what the command does comes entirely from the HslActor
    /// base.
    /// </summary>
    public AlignMiddleActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 아래맞춤을 실행하는 명령 Widget에 대한 Actor</summary>
  class AlignBottomActor : HslActor {
    /// <summary>
    /// Like the other align actors, this only exists so the command widget can be bound to a
    /// distinct actor type.
    /// </summary>
    public AlignBottomActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 가로등간격을 실행하는 명령 Widget에 대한 Actor</summary>
  class AlignHorizSpaceEqualActor : HslActor {
    /// <summary>
    /// Equal horizontal spacing is handled wholly by the base actor; this constructor adds nothing.
    /// </summary>
    public AlignHorizSpaceEqualActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 세로등간격을 실행하는 명령 Widget에 대한 Actor</summary>
  class AlignVertSpaceEqualActor : HslActor {
    /// <summary>
    /// Equal vertical spacing relies only on the base actor's handling.
    /// </summary>
    public AlignVertSpaceEqualActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>페이지 기준 맞춤 모드에 대한 Actor</summary>
  class PageAlignModeActor : HslActor {
    /// <summary>
    /// Page-relative align mode has no override here, so the base decides how the mode is applied.
    /// </summary>
    public PageAlignModeActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>개체 기준 맞춤 모드에 대한 Actor</summary>
  class ObjectAlignModeActor : HslActor {
    /// <summary>
    /// Object-relative align mode is the counterpart of PageAlignModeActor and is equally empty.
    /// </summary>
    public ObjectAlignModeActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>개체 조정점 SnapBounds토글을 실행하는 명령 Widget에 대한 Actor.</summary>
  class ToggleSnapBoundsActor : HslActor {
    /// <summary>
    /// The snap-to-bounds toggle state is not kept in this class; any toggling happens in the base.
    /// </summary>
    public ToggleSnapBoundsActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>개체 조정점 SnapGrid토글을 실행하는 명령 Widget에 대한 Actor.</summary>
  class ToggleSnapGridActor : HslActor {
    /// <summary>
    /// The snap-to-grid toggle keeps no state here either.
    /// </summary>
    public ToggleSnapGridActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 개체 회전을 실행하는 명령 Widget에 대한 Actor.</summary>
  class Rotate270Actor : HslActor {
    /// <summary>
    /// Both rotate actors share one summary, so the class name is the only thing telling 270 from
    /// 90.
    /// </summary>
    public Rotate270Actor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 개체 회전을 실행하는 명령 Widget에 대한 Actor.</summary>
  class Rotate90Actor : HslActor {
    /// <summary>
    /// Identical in body to Rotate270Actor; only the type differs.
    /// </summary>
    public Rotate90Actor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 개체 상하대칭을 실행하는 명령 Widget에 대한 Actor.</summary>
  class FlipYActor : HslActor {
    /// <summary>
    /// Vertical flip adds no logic beyond the base actor.
    /// </summary>
    public FlipYActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 개체 좌우대칭을 실행하는 명령 Widget에 대한 Actor.</summary>
  class FlipXActor : HslActor {
    /// <summary>
    /// Horizontal flip adds no logic beyond the base actor.
    /// </summary>
    public FlipXActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 기본 속성에 대한 Actor</summary>
  class ShapeDefaultPropertyActor : HslActor {
    /// <summary>
    /// Default shape properties are applied by the base with no extra parameters.
    /// </summary>
    public ShapeDefaultPropertyActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>선 기본 속성에 대한 Actor</summary>
  class LineDefaultPropertyActor : HslActor {
    /// <summary>
    /// Default line properties follow the same empty pattern as shapes.
    /// </summary>
    public LineDefaultPropertyActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>TextBox 기본 속성에 대한 Actor</summary>
  class TextboxDefaultPropertyActor : HslActor {
    /// <summary>
    /// Default text box properties follow the same empty pattern.
    /// </summary>
    public TextboxDefaultPropertyActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 너비 맞춤에 대한 Actor</summary>
  class ShapeAlignWidthActor : HslActor {
    /// <summary>
    /// Width, height and size matching are three separate types so each widget maps to its own
    /// actor.
    /// </summary>
    public ShapeAlignWidthActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 높이 맞춤에 대한 Actor</summary>
  class ShapeAlignHeightActor : HslActor {
    /// <summary>
    /// Height matching has no body of its own.
    /// </summary>
    public ShapeAlignHeightActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>도형 크기 맞춤에 대한 Actor</summary>
  class ShapeAlignSizeActor : HslActor {
    /// <summary>
    /// Size matching has no body of its own.
    /// </summary>
    public ShapeAlignSizeActor() : base() {
    }
  }
}

using HslAppModule;

namespace Hsl.Actor.Shape {
  //------------------------------------------------------------------------
  /// <summary>
  /// 빈 슬라이드 입력상태에서 다음 placeholder를 선택하는 명령을 위한 Actor
  /// </summary>
  class SelectNextPlaceholderActor : HslActor {
    /// <summary>
    /// Adds nothing to HslActor; selection of the next placeholder is done by the base.
    /// </summary>
    public SelectNextPlaceholderActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>
  /// placeholder내 커서 앞글자 지우기를 위한 Actor
  /// </summary>
  class DeletePrevActor : HslActor {
    /// <summary>
    /// Deleting before the cursor is dispatched by the base actor.
    /// </summary>
    public DeletePrevActor() : base() {
    }
  }

  //------------------------------------------------------------------------
  /// <summary>
  /// Tab 단축키를 위한 Actor
  /// </summary>
  class TabShortcutActor : HslActor {
    /// <summary>
    /// Tab and Shift+Tab are separate types so each shortcut binds to its own actor.
    /// </summary>
    public TabShortcutActor() : base() { }
  }

  //------------------------------------------------------------------------
  /// <summary>
  /// Shift+Tab 단축키를 위한 Actor
  /// </summary>
  class ShiftTabShortcutActor : HslActor {
    /// <summary>
    /// Shift+Tab is the reverse counterpart of TabShortcutActor and equally empty.
    /// </summary>
    public ShiftTabShortcutActor() : base() { }
  }

  #region 채우기 vs 선 내부색상
  //-----------------------------------------------------------------
  /// <summary>
  /// 채우기 색상에 대한 Actor.
  /// </summary>
  class SetShapeStyleActor : HslSelectEditableActor {
    //------------------------------------------------------------------------
    public SetShapeStyleActor() : base() {
      // ParameterType.None makes the selection carry no typed parameter mapping.
      ParameterType = ParameterType.None;
    }
  }
  #endregion

  #region 채우기 vs 선 내부 도형 색상
  //-----------------------------------------------------------------
  /// <summary>
  /// 채우기 내부 도형 색상에 대한 Actor.
  /// </summary>
  class SetShapeStyleDefaultShapeActor : HslSelectEditableActor {
    //------------------------------------------------------------------------
    public SetShapeStyleDefaultShapeActor() : base() {
      // Also cleared to None so the base does not apply its own parameter mapping.
      ParameterType = ParameterType.None;
    }
  }

  //-----------------------------------------------------------------
  /// <summary>
  /// 선 색상에 대한 Actor. 내부 도형 색상에 대한 Actor를 상속받음
  /// </summary>
  class SetShapeStyleDefaultLineActor : SetShapeStyleDefaultShapeActor {
    //------------------------------------------------------------------------
    public SetShapeStyleDefaultLineActor() : base() {
      // Set again after the base constructor has already set None, so the line variant stays None
      // even if the parent changes.
      ParameterType = ParameterType.None;
    }
  }
  #endregion

  //-----------------------------------------------------------------
  class RemoveFilloverlayFileActor : HslSelectEditableActor {
    //------------------------------------------------------------------------
    public RemoveFilloverlayFileActor() : base() {
      // Uses the same None parameter type as the style actors.
      ParameterType = ParameterType.None;
    }
  }
}

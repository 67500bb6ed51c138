/*
 * Defines the marker pen list actors for dash style, width, cap, join and compound line type. Each
 * builds a fresh parameter set for the base actor to execute. Most write a single value into a set
 * with id 40963, under a key specific to the property. A list index of -1 yields no set for cap,
 * join and compound.
 */
using TalretecParameterSetModule;
using HslAppModule;
using System;

namespace Hsl.Actor.Shape {
  class MarkerDashStyleListActor : HslSelectEditableActor {
    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      // Item 0 builds a set 32788 that nests 0 under 40962 inside key 40971. Later items shift
      // down by one, so item 3 writes dash value 2.
      if(itemIndex == 0) { // none
        TalretecParameterSet hps = new TalretecParameterSet(32788);
        TalretecParameterSet hpsItem = new TalretecParameterSet(40971);

        hpsItem.SetUInt(40962, 6, 0);

        hps.SetItemSet(40971, hpsItem);

        hpsItem.Dispose();
        hpsItem = null;

        return hps;
      }
      else {
        TalretecParameterSet hpsItem = new TalretecParameterSet(40963);
        hpsItem.SetUInt(40963, 6, itemIndex - 1);

        return hpsItem;
      }
    }
  }

  class MarkerPenWidthStyleListActor : HslNumberEditableActor {
    protected override TalretecParameterSet OnGetParameterSet(double value) {
      TalretecParameterSet hps = new TalretecParameterSet(40963);

      // The width is stored as a float (type code 10) under key 40961.
      hps.SetFloat(40961, 10, System.Convert.ToSingle(value));
      return hps;
    }
  }

  class MarkerPenCapActor : HslSelectEditableActor {
    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      if(itemIndex == -1) {
        return null;
      }
      TalretecParameterSet hpsItem = new TalretecParameterSet(40963);
      // The cap index is written unchanged under key 40964.
      hpsItem.SetUInt(40964, 6, itemIndex);
      return hpsItem;
    }
  }

  class MarkerPenJoinActor : HslSelectEditableActor {
    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      if(itemIndex == -1) {
        return null;
      }
      TalretecParameterSet hpsItem = new TalretecParameterSet(40963);
      // Reorders list positions to stored join values: item 0 becomes 1, item 1 becomes 2 and item
      // 2 becomes 0.
      int[] arrJoin = { 1, 2, 0 };
      hpsItem.SetUInt(40965, 6, arrJoin[itemIndex]);
      return hpsItem;
    }
  }

  class MarkerLineCompoundListActor : HslSelectEditableActor {
    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      if(itemIndex == -1) {
        return null;
      }
      TalretecParameterSet hpsItem = new TalretecParameterSet(40963);
      // The compound index is written unchanged under key 40962.
      hpsItem.SetUInt(40962, 6, itemIndex);
      return hpsItem;
    }
  }
}

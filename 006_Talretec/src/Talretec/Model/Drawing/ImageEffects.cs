/*
 * ImageEffects and Effects each keep at most one Effect per eEffectType, in a Map keyed by the
 * effect's own Type. ImageEffects accepts only the kinds listed in its setter, while Effects takes
 * any kind.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
	public sealed class ImageEffects
	{
		public Map<eEffectType, Effect> Collection
		{
			get { return this.collection; }          // 읽기 전용 속성
		}
		public Effect this[eEffectType key]
		{
			get { return (this.Collection.ContainsKey(key) == false) ? null : this.Collection[key]; }

			set
			{
				if (value == null)
					return;

				// Types outside this list, such as alphaModFix or glow, fail with
				// ErrorCode.Unsupported.
				Debug.AssertThrow(value.Type == eEffectType.none
					|| value.Type == eEffectType.biLevel
					|| value.Type == eEffectType.clrChange
					|| value.Type == eEffectType.duotone
					|| value.Type == eEffectType.grayscl
					|| value.Type == eEffectType.lum
					|| value.Type == eEffectType.fillOverlay, ErrorCode.Unsupported);
				// The entry goes under value.Type, not the indexer's key, and replaces any earlier
				// effect of that type; null assignments are ignored.
				this.Collection[value.Type] = value;
			}
		}

		//constructor    
		private ImageEffects()
		{
		}

		public static ImageEffects Create(params Effect[] effects)
		{
			ImageEffects imageEffects = new ImageEffects();
			// Null items are skipped, and a later effect of the same type overwrites an earlier
			// one; Create() with no arguments gives an empty collection.
			foreach (Effect item in effects)
			{
				if (item == null)
					continue;

				imageEffects[item.Type] = item;
			}
			return imageEffects;
		}

		// Variables that enable you to reference talretec types.	
		private Map<eEffectType, Effect> collection = Map<eEffectType, Effect>.Create();
	}

	public sealed class Effects
	{
		public Map<eEffectType, Effect> Collection
		{
			get { return this.collection; }          // 읽기 전용 속성
		}
		public Effect this[eEffectType key]
		{
			get { return (this.Collection.ContainsKey(key) == false) ? null : this.Collection[key]; }

			set
			{
				if (value == null)
					return;

				// Same keying as ImageEffects, but with no restriction on the effect type.
				this.Collection[value.Type] = value;
			}
		}

		//constructor    
		private Effects()
		{
		}

		public static Effects Create(params Effect[] effects)
		{
			Effects theEffects = new Effects();
			foreach (Effect item in effects)
			{
				if (item == null)
					continue;

				theEffects[item.Type] = item;
			}
			return theEffects;
		}

		// Variables that enable you to reference talretec types.	
		private Map<eEffectType, Effect> collection = Map<eEffectType, Effect>.Create();
	}
}

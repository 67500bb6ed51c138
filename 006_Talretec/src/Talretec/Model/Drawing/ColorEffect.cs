using Talretec.Base.Type;
using System;

namespace Talretec.Model.Drawing
{
	/// <summary>
	/// * 색상에 적용되는 효과 설정
	/// </summary>
	public sealed class ColorEffect
	{
		/// <summary>
		/// Key-value store of colour effects. Writes should go through the indexer so values are
		/// range-checked and flag effects stay at 1.
		/// </summary>
		public Map<eColorEffectType, float> Collection
		{
			get { return this.collection; }			// 읽기 전용 속성
		}
		/// <summary>
		/// Reading a missing key gives null rather than throwing. Writing null does nothing and
		/// never removes an entry.
		/// </summary>
		public float? this[eColorEffectType key]
		{
			get
			{
				return (this.Collection.ContainsKey(key) == false) ? null : (float?)this.Collection[key];
			}

			set
			{
				if (value == null)
					return;

				switch (key)
				{
					case eColorEffectType.alpha:
					case eColorEffectType.lumOff:
					case eColorEffectType.lumMod:
						// These are fractions. For example, 1.4 is stored as 1 and -0.2 is stored
						// as 0.
						value = MathUtil.Clamp(value.Value, 0.0f, 1.0f);
						break;

					case eColorEffectType.hue:	// fixed angle
						// The raw value passes through Degree.Create and what is stored is
						// Degree.Value, not the input.
						var d = Degree.Create(value.Value);
						value = d.Value;
						break;

					case eColorEffectType.hueOff:	// angle
						// The offset is clamped to ±16000, so 20000 is stored as 16000.
						value = MathUtil.Clamp(value.Value, -16000f, 16000);
						break;

					case eColorEffectType.comp:
					case eColorEffectType.gamma:
					case eColorEffectType.gray:
					case eColorEffectType.inv:
					case eColorEffectType.invGamma:
						// For on/off effects, zero removes the entry. Any other value, such as
						// 0.3, is stored as 1.
						if (value == 0f)
						{
							this.Collection.Remove(key);
							return;
						}

						value = 1f;		// flag
						break;
				}

				this.Collection[key] = value.Value;
			}
		}

		//constructor    
		private ColorEffect() { }

		public static ColorEffect Create()
		{
			return new ColorEffect();
		}

		// Variables that enable you to reference talretec types.	
		private Map<eColorEffectType, float> collection = Map<eColorEffectType, float>.Create();

		public override bool Equals(object obj)
		{
			// !!- NULL 테스트 -> '=='을 사용한다.
			// !!- Null 체크 : typeof(XXX) 안됨, GetType() 을 사용한다.
			// !!- 클래스 상속때문에 GetType() 사용

			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			if (this.GetType() != obj.GetType())
				return false;

			ColorEffect other = obj as ColorEffect;
			// Equal counts plus every key matching means the two key sets are the same. A key
			// missing from the other map reads as null and fails the comparison.
			if (this.Collection.Count != other.Collection.Count)
				return false;

			int i = 0;
			foreach (MapPair<eColorEffectType, float> item in this.Collection)
			{
				if (item.Value != other[item.Key])
					return false;

				++i;
			}

			return true;
		}

		public static bool operator ==(ColorEffect left, ColorEffect right)
		{
			if (ReferenceEquals(left, right) == true)
				return true;

			// !!- 아래에 부터 첫 번째 operand(왼쪽 변수)는 NULL이 아니다.
			if (ReferenceEquals(left, null))
				return false;

			return left.Equals(right);
		}

		public static bool operator !=(ColorEffect left, ColorEffect right)
		{
			return ((left == right) == false);
		}

		/// <summary>
		/// This combines the effect kinds, in any order, so two instances that are Equals always
		/// have the same hash code.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = 0;
			foreach (MapPair<eColorEffectType, float> item in this.Collection)
				hash += (int)item.Key;

			return hash;
		}
	}
}

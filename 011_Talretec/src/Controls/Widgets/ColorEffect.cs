/*
 * Holds an ordered list of colour effects, each a type paired with a number, and applies them one
 * after another to a WPF colour. Apply walks the list in insertion order and updates a local copy
 * of the colour, so every effect sees the result of the ones before it. Alpha and RGB channel
 * effects work on 0..255 byte channels scaled to 0..1, while the hue, saturation and luminance
 * effects go through ColorUtil's HSL conversions and keep the current alpha. Equality compares the
 * two lists as sets of type/value pairs, so two effects holding the same items in a different
 * order compare equal.
 */
using System;
using System.Collections.Generic;

using Talretec.Util;

using Media = System.Windows.Media;

namespace Talretec.Controls.Widgets {
    public sealed class ColorEffect : System.Collections.IEnumerable, IDisposable {
        /// <summary>
        /// One effect step: which operation to run and its parameter; because it is a struct, the
        /// indexer and enumerator hand out copies, so changing one does not change the list.
        /// </summary>
        public struct ColorEffectitem {
            public ColorEffectType Type;
            public float Value;

            public ColorEffectitem(ColorEffectType type, float value) {
                this.Type = type;
                this.Value = value;
            }
        }

        /// <summary>
        /// Order matters here because Apply runs the items in this order; Dispose sets it to null.
        /// </summary>
        private List<ColorEffectitem> items;
        private bool disposed;

        public int Count {
            get {
                return items.Count;
            }
        }

        public ColorEffectitem this[int index] {
            get {
                return items[index];
            }
        }

        public ColorEffect() {
            items = new List<ColorEffectitem>();
        }

        /// <summary>
        /// Copies each item of the source through Add in the same order; a null source gives an
        /// empty effect list.
        /// </summary>
        public ColorEffect(ColorEffect colorEffect) {
            items = new List<ColorEffectitem>();
            if (colorEffect != null) {
                for (int i = 0; i < colorEffect.Count; i++) {
                    Add(colorEffect[i].Type, colorEffect[i].Value);
                }
            }
        }

        public void Dispose() {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeat calls return at once; clearing and dropping the list
        /// releases the items.
        /// </summary>
        private void Dispose(bool disposing) {
            if (disposed) {
                return;
            }

            if (disposing) {
                if (items != null) {
                    items.Clear();
                    items = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Enumerates the stored ColorEffectitem values as objects, in insertion order.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator() {
            return items.GetEnumerator();
        }

        public override bool Equals(object right) {
            if (right == null) {
                return false;
            }
            if (ReferenceEquals(this, right)) {
                return true;
            }
            if (GetType() != right.GetType()) {
                return false;
            }

            // The GetType check above guarantees the cast succeeds, so effect is not null here.
            ColorEffect effect = right as ColorEffect;
            if (this.Count != effect.Count) {
                return false;
            }
            // Matching is by presence only: each item here must have an equal type and value
            // somewhere in the other list, so order is ignored and a repeated item can be matched
            // by a single one on the other side.
            for (int i = 0; i < this.Count; i++) {
                bool exists = false;
                for (int j = 0; j < effect.Count; j++) {
                    if (this.items[i].Type == effect.items[j].Type
                        && this.items[i].Value == effect.items[j].Value) {
                        exists = true;
                        break;
                    }
                }
                if (!exists) {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode() {
            // A constant hash is consistent with the order-insensitive Equals, since any two equal
            // effect lists get the same value.
            return 0;
        }

        /// <summary>
        /// Items are appended, so adding a type that is already present keeps both and both run in
        /// Apply.
        /// </summary>
        public void Add(ColorEffectType type, float value) {
            items.Add(new ColorEffectitem(type, value));
        }

        /// <summary>
        /// Only the first item of the given type is removed; later items of the same type stay, and
        /// a type that is absent leaves the list unchanged.
        /// </summary>
        public void Remove(ColorEffectType type) {
            for (int i = 0; i < Count; i++) {
                if (items[i].Type == type) {
                    items.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Media.Color is a struct, so cl is a working copy and the caller's colour is never
        /// modified; an empty list returns the input unchanged.
        /// </summary>
        public Media.Color Apply(Media.Color color) {
            Media.Color cl = color;
            for (int i = 0; i < Count; i++) {
                ColorEffectitem item = items[i];
                switch (item.Type) {
                case ColorEffectType.Alpha:
                    // Alpha sets the channel outright with an upper bound of 1; for example 0.5
                    // gives round(127.5) = 128.
                    float alpha = Math.Min(1.0f, item.Value);
                    cl.A = (byte)Math.Round((float)(alpha * 0xFF));
                    break;
                case ColorEffectType.AlphaMod:
                    // AlphaMod scales the current alpha: A = 200 with value 0.5 gives 200/255 *
                    // 0.5 = 0.392, which becomes 100.
                    float alphaMod = Math.Min(1.0f, cl.A / (float)0xFF * item.Value);
                    cl.A = (byte)Math.Round((float)(alphaMod * 0xFF));
                    break;
                case ColorEffectType.AlphaOff:
                    // AlphaOff adds to the current alpha, capped at 1: A = 200 with value 0.2
                    // gives 0.784 + 0.2 = 0.984, which becomes 251.
                    float alphaOff = Math.Min(1.0f, cl.A / (float)0xFF + item.Value);
                    cl.A = (byte)Math.Round((float)(alphaOff * 0xFF));
                    break;
                case ColorEffectType.Red:
                    // The absolute channel value is raised to the power 1/2.3 before scaling, so
                    // 0.5 gives 0.740 and the channel becomes 189 rather than 128.
                    float red = (float)Math.Pow(item.Value, 1.0f / 2.3f);
                    cl.R = (byte)Math.Round((float)(red * 0xFF));
                    break;
                case ColorEffectType.RedMod:
                    // The modulate and offset arithmetic for a channel lives in ColorUtil; the
                    // channel is passed in as 0..1 and the result is scaled back to 0..255.
                    float redMod = ColorUtil.ModulateRgb(cl.R / (float)0xFF, item.Value);
                    cl.R = (byte)Math.Round((float)(redMod * 0xFF));
                    break;
                case ColorEffectType.RedOff:
                    float redOff = ColorUtil.OffsetRgb(cl.R / (float)0xFF, item.Value);
                    cl.R = (byte)Math.Round((float)(redOff * 0xFF));
                    break;
                case ColorEffectType.Green:
                    float green = (float)Math.Pow(item.Value, 1.0f / 2.3f);
                    cl.G = (byte)Math.Round((float)(green * 0xFF));
                    break;
                case ColorEffectType.GreenMod:
                    float greenMod = ColorUtil.ModulateRgb(cl.G / (float)0xFF, item.Value);
                    cl.G = (byte)Math.Round((float)(greenMod * 0xFF));
                    break;
                case ColorEffectType.GreenOff:
                    float greenOff = ColorUtil.OffsetRgb(cl.G / (float)0xFF, item.Value);
                    cl.G = (byte)Math.Round((float)(greenOff * 0xFF));
                    break;
                case ColorEffectType.Blue:
                    float blue = (float)Math.Pow(item.Value, 1.0f / 2.3f);
                    cl.B = (byte)Math.Round((float)(blue * 0xFF));
                    break;
                case ColorEffectType.BlueMod:
                    float blueMod = ColorUtil.ModulateRgb(cl.B / (float)0xFF, item.Value);
                    cl.B = (byte)Math.Round((float)(blueMod * 0xFF));
                    break;
                case ColorEffectType.BlueOff:
                    float blueOff = ColorUtil.OffsetRgb(cl.B / (float)0xFF, item.Value);
                    cl.B = (byte)Math.Round((float)(blueOff * 0xFF));
                    break;
                case ColorEffectType.Hue:
                    float hue;
                    float sat;
                    float lum;
                    // Each HSL effect converts the current colour to hue, saturation and
                    // luminance, replaces or adjusts one component, and rebuilds the colour with
                    // the existing alpha.
                    ColorUtil.RgbToHsl(cl, out hue, out sat, out lum);
                    // Hue sets the hue outright to the item value, passed through ConstrainDegree;
                    // saturation and luminance are kept.
                    cl = ColorUtil.HslToRgb(ColorUtil.ConstrainDegree(item.Value), sat, lum, cl.A);
                    break;
                case ColorEffectType.HueMod:
                    float hue2;
                    float sat2;
                    float lum2;
                    ColorUtil.RgbToHsl(cl, out hue2, out sat2, out lum2);
                    // HueMod multiplies the current hue by the value and HueOff below adds the
                    // value to it; both results go through ConstrainDegree.
                    cl = ColorUtil.HslToRgb(ColorUtil.ConstrainDegree(hue2 * item.Value), sat2, lum2, cl.A);
                    break;
                case ColorEffectType.HueOff:
                    float hue3;
                    float sat3;
                    float lum3;
                    ColorUtil.RgbToHsl(cl, out hue3, out sat3, out lum3);
                    cl = ColorUtil.HslToRgb(ColorUtil.ConstrainDegree(hue3 + item.Value), sat3, lum3, cl.A);
                    break;
                case ColorEffectType.Sat:
                    float hue4;
                    float sat4;
                    float lum4;
                    ColorUtil.RgbToHsl(cl, out hue4, out sat4, out lum4);
                    cl = ColorUtil.HslToRgb(hue4, ColorUtil.ConstrainRatio(item.Value), lum4, cl.A);
                    break;
                case ColorEffectType.SatMod:
                    float hue5;
                    float sat5;
                    float lum5;
                    ColorUtil.RgbToHsl(cl, out hue5, out sat5, out lum5);
                    // SatMod hands the factor to the HslToRgb overload as its fifth argument, with
                    // 1 in the sixth; LumMod below swaps them, so each leaves the other
                    // component's factor at 1.
                    cl = ColorUtil.HslToRgb(hue5, sat5, lum5, cl.A, item.Value, 1f);
                    break;
                case ColorEffectType.SatOff:
                    float hue6;
                    float sat6;
                    float lum6;
                    ColorUtil.RgbToHsl(cl, out hue6, out sat6, out lum6);
                    // SatOff and LumOff add the value to the current component and pass the sum
                    // through ConstrainRatio.
                    cl = ColorUtil.HslToRgb(hue6, ColorUtil.ConstrainRatio(sat6 + item.Value), lum6, cl.A);
                    break;
                case ColorEffectType.Lum:
                    float hue7;
                    float sat7;
                    float lum7;
                    ColorUtil.RgbToHsl(cl, out hue7, out sat7, out lum7);
                    cl = ColorUtil.HslToRgb(hue7, sat7, ColorUtil.ConstrainRatio(item.Value), cl.A);
                    break;
                case ColorEffectType.LumMod:
                    float hue8;
                    float sat8;
                    float lum8;
                    ColorUtil.RgbToHsl(cl, out hue8, out sat8, out lum8);
                    cl = ColorUtil.HslToRgb(hue8, sat8, lum8, cl.A, 1f, item.Value);
                    break;
                case ColorEffectType.LumOff:
                    float hue9;
                    float sat9;
                    float lum9;
                    ColorUtil.RgbToHsl(cl, out hue9, out sat9, out lum9);
                    cl = ColorUtil.HslToRgb(hue9, sat9, ColorUtil.ConstrainRatio(lum9 + item.Value), cl.A);
                    break;
                case ColorEffectType.Shade:
                    {
                        float value = item.Value;
                        // The scaled channels are clamped to 0..255 before they are divided back
                        // by the current channel.
                        float tempR = ColorUtil.Clamp(cl.R * value, 0, 0xFF);
                        float tempG = ColorUtil.Clamp(cl.G * value, 0, 0xFF);
                        float tempB = ColorUtil.Clamp(cl.B * value, 0, 0xFF);

                        // These divide by the current channel in cl, so earlier effects carry
                        // through. A zero channel stays zero.
                        tempR = cl.R == 0 ? 0f : (float)Math.Round(tempR) / cl.R;
                        tempR = (float)Math.Pow(tempR, 1.0f / 2.2f);
                        cl.R = (byte)(tempR * cl.R);

                        tempG = cl.G == 0 ? 0f : (float)Math.Round(tempG) / cl.G;
                        tempG = (float)Math.Pow(tempG, 1.0f / 2.2f);
                        cl.G = (byte)(tempG * cl.G);

                        tempB = cl.B == 0 ? 0f : (float)Math.Round(tempB) / cl.B;
                        tempB = (float)Math.Pow(tempB, 1.0f / 2.2f);
                        cl.B = (byte)(tempB * cl.B);
                        break;
                    }
                case ColorEffectType.Tint:
                    {
                        float value = item.Value;

                        // Tint raises each channel to the power 2.3, blends it toward 1 with
                        // weight (1 - value), then raises it back by 1/2.3; value 1 leaves the
                        // channel as it is, value 0 turns it to 255, and R = 0 with value 0.5
                        // becomes 189.
                        float r = (float)Math.Pow(cl.R / (float)0xFF, 2.3f);
                        float g = (float)Math.Pow(cl.G / (float)0xFF, 2.3f);
                        float b = (float)Math.Pow(cl.B / (float)0xFF, 2.3f);
                        r = (float)Math.Pow(1 - value + (r * value), 1.0f / 2.3f);
                        g = (float)Math.Pow(1 - value + (g * value), 1.0f / 2.3f);
                        b = (float)Math.Pow(1 - value + (b * value), 1.0f / 2.3f);
                        cl.R = (byte)Math.Round(r * 0xFF);
                        cl.G = (byte)Math.Round(g * 0xFF);
                        cl.B = (byte)Math.Round(b * 0xFF);
                        break;
                    }
                case ColorEffectType.Gray:
                    byte gray;
                    // The weights 218 + 732 + 74 add up to 1024, so the shift by 10 divides by
                    // that total and gives a weighted average that stays within 0..255 (white
                    // stays 255). The right side is evaluated from the original channels before G,
                    // B and then R are all set to it.
                    cl.G = cl.B = gray = (byte)((cl.R * 218 + cl.G * 732 + cl.B * 74) >> 10);
                    cl.R = gray;
                    break;
                case ColorEffectType.Comp:
                    {
                        float hue10;
                        float sat10;
                        float lum10;
                        ColorUtil.RgbToHsl(cl, out hue10, out sat10, out lum10);
                        // Comp rotates the hue by 180 degrees and keeps saturation, luminance and
                        // alpha.
                        cl = ColorUtil.HslToRgb(ColorUtil.ConstrainDegree(hue10 + 180), sat10, lum10, cl.A);
                        break;
                    }
                case ColorEffectType.Gamma:
                    {
                        float gamma;

                        // Gamma raises each channel to the power 1/2.2, which brightens it: 128
                        // becomes 186.
                        gamma = (float)Math.Pow(cl.R / (float)0xFF, 1.0f / 2.2f);
                        cl.R = (byte)Math.Round(gamma * 0xFF);

                        gamma = (float)Math.Pow(cl.G / (float)0xFF, 1.0f / 2.2f);
                        cl.G = (byte)Math.Round(gamma * 0xFF);

                        gamma = (float)Math.Pow(cl.B / (float)0xFF, 1.0f / 2.2f);
                        cl.B = (byte)Math.Round(gamma * 0xFF);
                        break;
                    }
                case ColorEffectType.InvGamma:
                    {
                        float invGamma;

                        // InvGamma raises each channel to the power 2.2, which darkens it: 128
                        // becomes 56.
                        invGamma = (float)Math.Pow(cl.R / (float)0xFF, 2.2f);
                        cl.R = (byte)Math.Round(invGamma * 0xFF);

                        invGamma = (float)Math.Pow(cl.G / (float)0xFF, 2.2f);
                        cl.G = (byte)Math.Round(invGamma * 0xFF);

                        invGamma = (float)Math.Pow(cl.B / (float)0xFF, 2.2f);
                        cl.B = (byte)Math.Round(invGamma * 0xFF);
                        break;
                    }
                case ColorEffectType.Inv:
                    {
                        // Inv raises each channel to the power 2.3, subtracts it from 1, then
                        // raises it back by 1/2.3: white becomes black, black becomes white, and
                        // 128 becomes 231.
                        float r = (float)Math.Pow(cl.R / (float)0xFF, 2.3f);
                        float g = (float)Math.Pow(cl.G / (float)0xFF, 2.3f);
                        float b = (float)Math.Pow(cl.B / (float)0xFF, 2.3f);
                        r = (float)Math.Pow(1.0f - r, 1.0f / 2.3f);
                        g = (float)Math.Pow(1.0f - g, 1.0f / 2.3f);
                        b = (float)Math.Pow(1.0f - b, 1.0f / 2.3f);
                        cl.R = (byte)Math.Round(r * 0xFF);
                        cl.G = (byte)Math.Round(g * 0xFF);
                        cl.B = (byte)Math.Round(b * 0xFF);
                        break;
                    }
                // Effect types without a case leave the colour unchanged and the loop goes on to
                // the next item.
                default:
                    break;
                }
            }

            return cl;
        }
    }
}

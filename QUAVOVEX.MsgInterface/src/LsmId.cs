/*
 * Parses a fixed-layout identifier string into page, bank, clip, camera and net numbers, keeps
 * both a four-character short form and a full form, and orders identifiers by those parts.
 * Equality looks only at the full form, so a short form and the full form it expands to compare
 * equal.
 */
using System;
using Lib.Base;
using Lib.Common.Enum;

namespace QUAVOVEX.MsgInterface {
    [Serializable]
    public struct LsmId : IComparable<LsmId>, IComparable, IEquatable<LsmId> {
        /// <summary>
        /// Each of page, bank and clip comes from a single character, so each is a single digit
        /// from 0 to 9.
        /// </summary>
        readonly int _bankNo;
        readonly CameraType _camera;
        readonly int _clipNo;
        readonly int _netNo;
        readonly int _pageNo;
        /// <summary>
        /// The three digits read as one number, e.g. page 1, bank 2, clip 3 gives 123; page 0, bank
        /// 2, clip 3 gives "023", which parses to 23.
        /// </summary>
        readonly int _pageNo_BankNo_ClipNo;
        readonly string _shortValue;
        readonly string _value;

        /// <summary>
        /// Any length other than 4 takes the full-form path, which reads up to index 10, so shorter
        /// input throws there.
        /// </summary>
        public LsmId(string valueOrShortValue) {
            if (valueOrShortValue.Length == 4) {
                _pageNo = int.Parse(valueOrShortValue.Substring(0, 1));
                _bankNo = int.Parse(valueOrShortValue.Substring(1, 1));
                _clipNo = int.Parse(valueOrShortValue.Substring(2, 1));
                // The camera is the enum member whose name is the fourth character.
                _camera = valueOrShortValue.Substring(3, 1).ToEnumFromName<CameraType>();
                _shortValue = valueOrShortValue;
                _netNo = 0;
                // Rebuilds the text from the parsed ints rather than reusing the input.
                _pageNo_BankNo_ClipNo = int.Parse(string.Format("{0}{1}{2}", _pageNo, _bankNo, _clipNo));
                // Pads a short form s to "000" + s + "/000". Read back by the other branch, this
                // gives the same page, bank, clip and camera, with net number 0.
                _value = string.Format("000{0}/000", valueOrShortValue);
            } else {
                // Full layout: characters 3 to 6 are the short form and characters 8 to 10 are the
                // net number.
                _pageNo = int.Parse(valueOrShortValue.Substring(3, 1));
                _bankNo = int.Parse(valueOrShortValue.Substring(4, 1));
                _clipNo = int.Parse(valueOrShortValue.Substring(5, 1));
                _camera = valueOrShortValue.Substring(6, 1).ToEnumFromName<CameraType>();
                _shortValue = valueOrShortValue.Substring(3, 4);
                _netNo = int.Parse(valueOrShortValue.Substring(8, 3));
                _pageNo_BankNo_ClipNo = int.Parse(string.Format("{0}{1}{2}", _pageNo, _bankNo, _clipNo));
                _value = valueOrShortValue;
            }
        }

        public int PageNo {
            get { return _pageNo; }
        }

        public int BankNo {
            get { return _bankNo; }
        }

        public int ClipNo {
            get { return _clipNo; }
        }

        public int PageNo_BankNo_ClipNo {
            get { return _pageNo_BankNo_ClipNo; }
        }

        public CameraType Camera {
            get { return _camera; }
        }

        public string ShortValue {
            get { return _shortValue; }
        }

        public int NetNo {
            get { return _netNo; }
        }

        public string Value {
            get { return _value; }
        }

        public int CompareTo(Object obj) {
            return CompareTo((LsmId)obj);
        }

        /// <summary>
        /// Orders by page, then bank, then clip, then camera name. A page or clip of 0 sorts after
        /// any nonzero one.
        /// </summary>
        public int CompareTo(LsmId other) {
            int result;

            // When other has no short value (IsNullOrEmpty holds), this instance sorts first.
            if ( other.ShortValue.IsNullOrEmpty()) {
                result = -1;
            } else {
                // Page 0 against page 2 gives 1, so the zero page goes last.
                if (PageNo == 0 && other.PageNo != 0) {
                    result = 1;
                } else {
                    if (other.PageNo == 0 && PageNo != 0) {
                        result = -1;
                    } else {
                        if (other.PageNo == PageNo) {
                            if (BankNo == other.BankNo) {
                                if (ClipNo == 0 && other.ClipNo != 0) {
                                    result = 1;
                                } else {
                                    if (other.ClipNo == 0 && ClipNo != 0) {
                                        result = -1;
                                    } else {
                                        if (other.ClipNo == ClipNo) {
                                            // Ties on page, bank and clip fall back to an ordinal
                                            // comparison of the camera enum names.
                                            result = string.Compare(Camera.ToString(), other.Camera.ToString(), StringComparison.Ordinal);
                                        } else {
                                            result = ClipNo.CompareTo(other.ClipNo);
                                        }
                                    }
                                }
                            } else {
                                result = BankNo.CompareTo(other.BankNo);
                            }
                        } else {
                            result = PageNo.CompareTo(other.PageNo);
                        }
                    }
                }
            }

            return result;
        }

        public bool Equals(LsmId other) {
            // Delegates to the operator, so only Value decides equality.
            return this == other;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            // A boxed value of another type returns false before the unboxing cast.
            return obj is LsmId && Equals((LsmId) obj);
        }

        public override int GetHashCode() {
            unchecked {
                int hashCode = _pageNo;
                hashCode = (hashCode*397) ^ _bankNo;
                hashCode = (hashCode*397) ^ _clipNo;
                hashCode = (hashCode*397) ^ _pageNo_BankNo_ClipNo;
                hashCode = (hashCode*397) ^ (int)_camera;
                hashCode = (hashCode*397) ^ (_shortValue != null ? _shortValue.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ _netNo;
                hashCode = (hashCode*397) ^ (_value != null ? _value.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(LsmId x, LsmId y) {
            // Compares the full strings only. A short-form "0123"-style id equals the full form
            // with the same short part and a net number of "000".
            return x.Value == y.Value;
        }

        public static bool operator !=(LsmId x, LsmId y) {
            return x.Value != y.Value;
        }

        public override string ToString() {
            // Gives the full form, even when the id was built from a short form.
            return Value;
        }
    }
}

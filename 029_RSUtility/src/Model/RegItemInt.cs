/*
 * Exposes a registry value as an Int32, stored either as a DWORD or as a string of decimal digits.
 * The base constructor seeds the value with the default. This constructor then reads the registry
 * and, when the read (and for strings the parse) succeeds, sets both the current and the
 * last-applied value, so a new item starts unchanged. Apply writes back in the same kind and moves
 * the baseline only after a successful write.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Controls;
using Microsoft.Win32;
using RSUtility.EnumsType;
using BrineLia;
using VisualLibrary.SimplesNET;
using WPFControls;

namespace RSUtility.Model
{
    public class RegItemInt : RegItemBase<int>
    {
        /// <summary>
        /// MinValue and MaxValue are stored and announced for binding only; this class never clamps
        /// RegValue to them.
        /// </summary>
        private int _minValue;
        /// <summary>Минимально значение.
        /// Задётся через UpDownBase.MinValue
        /// </summary>
        public int MinValue
        {
            get => _minValue;
            set
            {
                _minValue = value;
                OnPropertyChanged(() => MinValue);
            }
        }

        /// <summary>
        /// 2147483647 equals Int32.MaxValue, the constructor's default, and the constructor
        /// overwrites this value either way.
        /// </summary>
        private int _maxValue = 2147483647;
        /// <summary>Максимально значение.
        /// Задётся через UpDownBase.MaxValue
        /// </summary>
        public int MaxValue
        {
            get => _maxValue;
            set
            {
                _maxValue = value;
                OnPropertyChanged(() => MaxValue);
            }
        }

        /// <summary>Имеются ли не применённые изменения.
        /// </summary>
        public override bool IsChanged => RegValue != _oldRegValue;

        public RegItemInt(string name, CategotyType catType, RegistryValueKind regKind, string puthKey, string nameKey, string description, Int32 regValueDefault, bool isProduct64, bool isLocalMachine = false, int minValue = 0, int maxValue = Int32.MaxValue)
            : base(name, catType, regKind, puthKey, nameKey, description, regValueDefault, isProduct64, isLocalMachine)
        {
            MinValue = minValue;
            MaxValue = maxValue;

            switch (RegKind)
            {
                case RegistryValueKind.String:
                    {
                        string currentValue = string.Empty;
                        if (RegHelpers.ReadRegistryString(PuthKey, string.Empty, NameKey, ref currentValue, null, _isLocalMachine, IsReg64))
                        {
                            Int32 value = 0;
                            // Text such as "12a" fails and keeps the default, while " 42 " parses
                            // to 42 because surrounding spaces are allowed.
                            if (Int32.TryParse(currentValue, out value))
                            {
                                _oldRegValue = RegValue = value;
                            }
                        }
                    }
                    break;
                case RegistryValueKind.DWord:
                    {
                        Int32 currentValue = 0;

                        if (RegHelpers.ReadRegistryDWORD(PuthKey, string.Empty, NameKey, ref currentValue, null, _isLocalMachine, IsReg64))
                        {
                            _oldRegValue = RegValue = currentValue;
                        }
                    }
                    break;
                default:
                    // Any kind other than String or DWord makes construction fail.
                    throw new Exception($"Обьект RegItemInt не поддерживает тип данных RegistryValueKind.{regKind}");
            }
        }

        /// <summary>Применить изменения
        /// </summary>
        public override void Apply()
        {
            // Nothing is written while RegValue equals the last-applied value.
            if (IsChanged)
            {
                string errorMessage = string.Empty;

                switch (RegKind)
                {
                    case RegistryValueKind.String:
                        {
                            // Written as RegValue.ToString(), so 42 becomes "42", the form the
                            // constructor parses back.
                            if (RegHelpers.SaveRegistryString(PuthKey, string.Empty, NameKey, RegValue.ToString(), out errorMessage, _isLocalMachine, IsReg64))
                            {
                                _oldRegValue = RegValue;
                                OnPropertyChanged(() => IsChanged);
                            }
                        }
                        break;
                    case RegistryValueKind.DWord:
                        {
                            if (RegHelpers.SaveRegistryDWORD(PuthKey, string.Empty, NameKey, RegValue, out errorMessage, _isLocalMachine, IsReg64))
                            {
                                // The baseline moves only on success, so after a failed write
                                // IsChanged stays true and Cancel can still restore the old value.
                                _oldRegValue = RegValue;
                                OnPropertyChanged(() => IsChanged);
                            }
                        }
                        break;
                }

                // Overwrites any earlier message with whatever the save helper returned, success
                // or not.
                ErrorMessage = errorMessage;
            }
        }
    }
}

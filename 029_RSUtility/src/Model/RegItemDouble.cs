/*
 * Exposes a registry string value as a double, reading and writing it through the RegHelpers
 * double helpers; String is the only kind accepted. A successful read in the constructor replaces
 * the default for both the current and the last-applied value. Apply moves that baseline only
 * after a successful write.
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
    public class RegItemDouble : RegItemBase<double>
    {
        /// <summary>
        /// MinValue and MaxValue are only stored and announced for binding; nothing in this class
        /// clamps RegValue to them.
        /// </summary>
        private double _minValue;
        /// <summary>Минимально значение.
        /// Задётся через UpDownBase.MinValue
        /// </summary>
        public double MinValue
        {
            get => _minValue;
            set
            {
                _minValue = value;
                OnPropertyChanged(() => MinValue);
            }
        }

        /// <summary>
        /// This initializer is always replaced in the constructor, whose maxValue defaults to
        /// Double.MaxValue.
        /// </summary>
        private double _maxValue = 2147483647;
        /// <summary>Максимально значение.
        /// Задётся через UpDownBase.MaxValue
        /// </summary>
        public double MaxValue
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


        public RegItemDouble(string name, CategotyType catType, RegistryValueKind regKind, string puthKey, string nameKey, string description, double regValueDefault, bool isProduct64, bool isLocalMachine = false, double minValue = 0, double maxValue = Double.MaxValue)
            : base(name, catType, regKind, puthKey, nameKey, description, regValueDefault, isProduct64, isLocalMachine)
        {
            MinValue = minValue;
            MaxValue = maxValue;

            switch (RegKind)
            {
                case RegistryValueKind.String:
                    {
                        double currentValue = 0;

                        // If the read fails, the default passed to the constructor stays in
                        // effect.
                        if (RegHelpers.ReadRegistryDouble(PuthKey, string.Empty, NameKey, ref currentValue, _isLocalMachine, null, IsReg64))
                        {
                            _oldRegValue = RegValue = currentValue;
                        }
                    }
                    break;
                default:
                    throw new Exception($"Обьект RegItemDouble не поддерживает тип данных RegistryValueKind.{regKind}");
            }
        }

        /// <summary>Применить изменения
        /// </summary>
        public override void Apply()
        {
            // IsChanged compares with !=, so any bit difference counts; 0.1 + 0.2 against 0.3 is a
            // change and triggers a write.
            if (IsChanged)
            {
                string errorMessage = string.Empty;

                switch (RegKind)
                {
                    case RegistryValueKind.String:
                        {
                            if (RegHelpers.SaveRegistryDouble(PuthKey, string.Empty, NameKey, RegValue, out errorMessage, _isLocalMachine, IsReg64))
                            {
                                _oldRegValue = RegValue;
                                OnPropertyChanged(() => IsChanged);
                            }
                        }
                        break;
                }

                // Set whether or not the write succeeded, replacing any earlier message.
                ErrorMessage = errorMessage;
            }
        }
    }
}

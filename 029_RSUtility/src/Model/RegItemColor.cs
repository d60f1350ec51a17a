/*
 * Exposes one registry value as a WPF Media.Color, stored either as a DWORD or as a string holding
 * a decimal integer. The base constructor seeds the value with the default. This constructor then
 * reads the registry and, on success, overwrites both the current and the last-applied value, so a
 * new item starts with no pending change. Reading goes through ColorHelper.IntToMediaColor and
 * Apply goes through ColorHelper.MediaColorToInt, both with the same ColorAlpha and ColorScheme.
 * That pair, chosen at construction, therefore decides how the integer maps to channels in both
 * directions.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Media;

using Microsoft.Win32;

using RSUtility.EnumsType;

using BrineLia;

using VisualLibrary.SimplesNET;

using WPFControls;

namespace RSUtility.Model
{
    public class RegItemColor : RegItemBase<System.Windows.Media.Color>
    {
        /// <summary>Порядок для перевода из Media.Color в число (обработа System.Windows.Media.ColorConverter.ConvertFromString)
        /// </summary>
        public ARGBScheme ColorScheme
        {
            get; private set;
        }

        /// <summary>Использовать ли Alpha
        /// </summary>
        public AlphaType ColorAlpha
        {
            get; private set;
        }

        /// <summary>
        /// Derived from ColorAlpha, whose setter raises no notification, so the constructor raises
        /// this one itself.
        /// </summary>
        public bool IsUseAlphaChanel => ColorAlpha == AlphaType.Alpha;

        /// <summary>Имеются ли не применённые изменения.
        /// </summary>
        public override bool IsChanged => RegValue != _oldRegValue;

        /// <summary>Сконструировать.
        /// </summary>
        /// <param name="name">Отображаемое имя.</param>
        /// <param name="catType">Категория.</param>
        /// <param name="regKind">Тип(String / DWord)</param>
        /// <param name="puthKey">Путь к ключу с настройками.</param>
        /// <param name="nameKey">Имя ключа.</param>
        /// <param name="description">Описание.</param>
        /// <param name="regValueDefault">Значение по-умолчанию</param>
        /// <param name="isProduct64">Вносить изменения в Реест 64-битной Platform.</param>
        /// <param name="isLocalMachine">Использовать Реест из Локального Компьютера.</param>
        public RegItemColor(string name, CategotyType catType, RegistryValueKind regKind, string puthKey, string nameKey, string description, System.Windows.Media.Color regValueDefault, bool isProduct64, bool isLocalMachine = false, ARGBScheme colorScheme = ARGBScheme.ARGB, AlphaType colorAlpha = AlphaType.Alpha)
            : base(name, catType, regKind, puthKey, nameKey, description, regValueDefault, isProduct64, isLocalMachine)
        {
            // Both must be set before the registry read below, because the conversion uses them.
            ColorScheme = colorScheme;
            ColorAlpha = colorAlpha;

            OnPropertyChanged(() => IsUseAlphaChanel);

            switch (RegKind)
            {
                case RegistryValueKind.String:
                    {
                        string currentValue = string.Empty;
                        if (RegHelpers.ReadRegistryString(PuthKey, string.Empty, NameKey, ref currentValue, null, _isLocalMachine, IsReg64))
                        {
                            int value = 0;
                            // A missing value, or text that is not an integer, leaves the default
                            // color in place and records no error.
                            if (int.TryParse(currentValue, out value))
                            {
                                _oldRegValue = RegValue = ColorHelper.IntToMediaColor(value, ColorAlpha, ColorScheme);
                            }
                        }
                    }
                    break;
                case RegistryValueKind.DWord:
                    {
                        int currentValue = 0;

                        if (RegHelpers.ReadRegistryDWORD(PuthKey, string.Empty, NameKey, ref currentValue, null, _isLocalMachine, IsReg64))
                        {
                            _oldRegValue = RegValue = ColorHelper.IntToMediaColor(currentValue, ColorAlpha, ColorScheme);
                        }

                        break;
                    }
                default:
                    // Any kind other than String or DWord makes construction fail.
                    throw new Exception($"Обьект RegItemInt не поддерживает тип данных RegistryValueKind.{regKind}");
            }
        }

        /// <summary>Применить изменения
        /// </summary>
        public override void Apply()
        {
            // Nothing is written when the color equals the last-applied one.
            if (IsChanged)
            {
                string errorMessage = string.Empty;

                switch (RegKind)
                {
                    case RegistryValueKind.String:
                        {
                            // The integer is written as its decimal ToString text, which the
                            // constructor reads back with int.TryParse.
                            if (RegHelpers.SaveRegistryString(PuthKey, string.Empty, NameKey, ColorHelper.MediaColorToInt(RegValue, ColorAlpha, ColorScheme).ToString(), out errorMessage, _isLocalMachine, IsReg64))
                            {
                                // Only a successful write moves the baseline, so after a failure
                                // IsChanged stays true and Cancel can still restore the old color.
                                _oldRegValue = RegValue;
                                OnPropertyChanged(() => IsChanged);
                            }
                        }
                        break;
                    case RegistryValueKind.DWord:
                        {
                            if (RegHelpers.SaveRegistryDWORD(PuthKey, string.Empty, NameKey, ColorHelper.MediaColorToInt(RegValue, ColorAlpha, ColorScheme), out errorMessage, _isLocalMachine, IsReg64))
                            {
                                _oldRegValue = RegValue;
                                OnPropertyChanged(() => IsChanged);
                            }
                        }
                        break;
                }

                // Set on success and failure alike, so any earlier message is replaced by whatever
                // text the save helper returned.
                ErrorMessage = errorMessage;
            }
        }
    }
}

using System;
using System.Linq.Expressions;
using Microsoft.Win32;
using RSUtility.EnumsType;
using BrineLia;
using VisualLibrary.SimplesNET;
using WPFControls;

namespace RSUtility.Model
{
    /// <summary>
    /// Boolean registry value stored either as text (_strTrue/_strFalse) or as a DWORD (1/0).
    /// </summary>
    public class RegItemBool : RegItemBase<bool>
    {
        /// <summary>Строковое значения "True" для RegistryValueKind.String
        /// Можно задавать локализировано.
        /// </summary>
        private string _strTrue;

        /// <summary>Строковое значения "False" для RegistryValueKind.String.
        /// Можно задавать локализировано.
        /// </summary>
        private string _strFalse;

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
        /// <param name="strTrue">Строковое значения "True" для RegistryValueKind.String
        /// Можно задавать локализировано.
        /// По умолчанию English.</param>
        /// <param name="strFalse">Строковое значения "False" для RegistryValueKind.String.
        /// Можно задавать локализировано.
        /// По умолчанию English.</param>
        public RegItemBool(string name, CategotyType catType, RegistryValueKind regKind, string puthKey, string nameKey, string description, bool regValueDefault, bool isProduct64, bool isLocalMachine = false, string strTrue = "True", string strFalse = "False")
            : base(name, catType, regKind, puthKey, nameKey, description, regValueDefault, isProduct64, isLocalMachine)
        {

            _strTrue = strTrue;
            _strFalse = strFalse;

            switch (RegKind)
            {
                case RegistryValueKind.String:
                    {
                        string currentValue = string.Empty;
                        if (RegHelpers.ReadRegistryString(PuthKey, string.Empty, NameKey, ref currentValue, null, _isLocalMachine, IsReg64))
                        {
                            // The comparison ignores case. Any text other than _strTrue, including
                            // _strFalse or garbage, reads as false.
                            _oldRegValue = RegValue = currentValue.ToLowerInvariant() == _strTrue.ToLowerInvariant();
                        }
                    }
                    break;
                case RegistryValueKind.DWord:
                    {
                        int currentValue = 0;

                        if (RegHelpers.ReadRegistryDWORD(PuthKey, string.Empty, NameKey, ref currentValue, null, _isLocalMachine, IsReg64))
                        {
                            // Any positive DWORD is true. Zero and negative values are false.
                            _oldRegValue = RegValue = currentValue > 0;
                        }
                    }
                    break;
                default:
                    // Only String and DWord are supported. Any other kind fails construction, so
                    // Apply never sees it.
                    throw new Exception($"Обьект RegItemBool не поддерживает тип данных RegistryValueKind.{regKind}");
            }
        }

        /// <summary>Применить изменения
        /// </summary>
        public override void Apply()
        {
            if (IsChanged)
            {
                string errorMessage = string.Empty;

                switch (RegKind)
                {
                    case RegistryValueKind.String:
                        {
                            // The text written is exactly strTrue or strFalse as passed in, so
                            // localized words round-trip through the case-insensitive read.
                            if (RegHelpers.SaveRegistryString(PuthKey, string.Empty, NameKey, RegValue ? _strTrue : _strFalse, out errorMessage, _isLocalMachine, IsReg64))
                            {
                                // The baseline advances only on a successful write. On failure the
                                // item stays changed and the message is shown.
                                _oldRegValue = RegValue;
                                OnPropertyChanged(() => IsChanged);
                            }
                        }
                        break;
                    case RegistryValueKind.DWord:
                        {
                            if (RegHelpers.SaveRegistryDWORD(PuthKey, string.Empty, NameKey, RegValue ? 1 : 0, out errorMessage, _isLocalMachine, IsReg64))
                            {
                                _oldRegValue = RegValue;
                                OnPropertyChanged(() => IsChanged);
                            }
                        }
                        break;
                }

                // Assigned after either outcome, so a successful apply clears any earlier error.
                ErrorMessage = errorMessage;
            }
        }
    }
}

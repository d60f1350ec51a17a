using System;
using System.Linq.Expressions;
using Microsoft.Win32;
using RSUtility.EnumsType;
using BrineLia;
using VisualLibrary.SimplesNET;
using WPFControls;

namespace RSUtility.Model
{
    /// <summary>Обьект, отображающий значение реестра в типе RegistryValueKind.String с TextBox в качестве UI.
    /// </summary>
    public class RegItemText : RegItemBase<string>
    {

        /// <summary>Имеются ли не применённые изменения.
        /// </summary>
        public override bool IsChanged => RegValue != _oldRegValue;

        /// <summary>Сконструировать.
        /// </summary>
        /// <param name="name">Отображаемое имя.</param>
        /// <param name="catType">Категория.</param>
        /// <param name="regKind">Тип(String)</param>
        /// <param name="puthKey">Путь к ключу с настройками.</param>
        /// <param name="nameKey">Имя ключа.</param>
        /// <param name="description">Описание.</param>
        /// <param name="regValueDefault">Значение по-умолчанию</param>
        /// <param name="isProduct64">Вносить изменения в Реест 64-битной Platform.</param>
        /// <param name="isLocalMachine">Использовать Реест из Локального Компьютера.</param>
        public RegItemText(string name, CategotyType catType, RegistryValueKind regKind, string puthKey, string nameKey, string description, string regValueDefault, bool isProduct64, bool isLocalMachine = false)
            : base(name, catType, regKind, puthKey, nameKey, description, regValueDefault, isProduct64, isLocalMachine)
        {
            switch (RegKind)
            {
                case RegistryValueKind.String:
                    {
                        string currentValue = string.Empty;
                        if (RegHelpers.ReadRegistryString(PuthKey, string.Empty, NameKey, ref currentValue, null, _isLocalMachine, IsReg64))
                        {
                            // If the read fails, the default set by the base constructor stays in
                            // place.
                            _oldRegValue = RegValue = currentValue;
                        }
                    }
                    break;
                default:
                    throw new Exception($"Обьект RegItemText не поддерживает тип данных RegistryValueKind.{regKind}");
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
                            // A failed write keeps the new value and IsChanged stays true, so the
                            // user can retry or cancel.
                            if (RegHelpers.SaveRegistryString(PuthKey, string.Empty, NameKey, RegValue, out errorMessage, _isLocalMachine, IsReg64))
                            {
                                _oldRegValue = RegValue;
                                OnPropertyChanged(() => IsChanged);
                            }
                        }
                        break;
                }

                // Empty on success, which clears HazErrors.
                ErrorMessage = errorMessage;
            }
        }
    }
}

using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;

using Microsoft.Win32;

using RSUtility.EnumsType;
using RSUtility.Interfaces;

using BrineLia;

using VisualLibrary.SimplesNET;

using WPFControls;

namespace RSUtility.Model
{
    /// <summary>
    /// Base for one registry value shown in the editor. Holds the live value, the value last read
    /// or applied, and the default. Each subclass reads the registry in its constructor and writes
    /// it back in Apply.
    /// </summary>
    public abstract class RegItemBase<T> : Notify, IRegItem
    {
        #region fields

        /// <summary>Отображаемое имя.
        /// </summary>
        private string _name;

        /// <summary>Путь к ключу с настройками.
        /// </summary>
        private string _puthKey;

        /// <summary>Имя ключа.
        /// </summary>
        private string _nameKey;

        /// <summary>Описание.
        /// </summary>
        private string _description;

        /// <summary>Видно ли описание.
        /// </summary>
        private bool _isViewDescription;

        /// <summary>Значение по-умолчанию
        /// </summary>
        protected T _regValueDefault;

        /// <summary>Значение параметра до вноения изменений в Model
        /// </summary>
        protected T _oldRegValue;

        /// <summary>Значение.
        /// </summary>
        private T _regValue;

        /// <summary>Сообщение о возникшей ошибки при поппытке применить изменения.
        /// </summary>
        private string _errorMessage;

        /// <summary>Использовать Реест из Локального Компьютера.
        /// </summary>
        protected bool _isLocalMachine;

        /// <summary>Вносить изменения в Реест 64-битной Platform.
        /// </summary>
        protected bool _isProduct64;

        /// <summary>Категория.
        /// </summary>
        private CategotyType _catType;

        /// <summary>Тип.
        /// </summary>
        private RegistryValueKind _regKind;

        #endregion

        #region publicproperty

        /// <summary>Имеются ли не применённые изменения.
        /// </summary>
        public abstract bool IsChanged
        {
            get;
        }

        /// <summary>Отображаемое имя.
        /// </summary>
        public string Name
        {
            get => _name;
            private set
            {
                _name = value;
                OnPropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Label shown in the list, e.g. Name "Log level" and NameKey "LogLevel" give "Log level
        /// (LogLevel)".
        /// </summary>
        public string ViewName => $"{Name} ({NameKey})";

        /// <summary>Путь к ключу с настройками.
        /// </summary>
        public string PuthKey
        {
            get => _puthKey;
            private set
            {
                _puthKey = value;
                OnPropertyChanged(() => PuthKey);
            }
        }

        /// <summary>Имя ключа.
        /// </summary>
        public string NameKey
        {
            get => _nameKey;
            private set
            {
                _nameKey = value;
                OnPropertyChanged(() => NameKey);
            }
        }


        /// <summary>Описание.
        /// </summary>
        public string Description
        {
            get => _description;
            private set
            {
                _description = value;
                OnPropertyChanged(() => Description);
            }
        }

        /// <summary>Видно ли описание.
        /// </summary>
        public bool IsViewDescription
        {
            get => _isViewDescription;
            set
            {
                _isViewDescription = value;
                OnPropertyChanged(() => IsViewDescription);
            }
        }

        /// <summary>Значение реестр.
        /// </summary>
        public T RegValue
        {
            get => _regValue;
            set
            {
                _regValue = value;
                OnPropertyChanged(() => RegValue);
                // IsChanged compares against _oldRegValue, so every edit of RegValue must also
                // raise IsChanged for bindings to refresh.
                OnPropertyChanged(() => IsChanged);
            }
        }

        /// <summary>Сообщение о возникшей ошибки при поппытке применить изменения.
        /// </summary>
        public string ErrorMessage
        {
            get => _errorMessage;
            protected set
            {
                _errorMessage = value;
                OnPropertyChanged(() => ErrorMessage);
                // HazErrors is derived from ErrorMessage, so it is raised together with it.
                OnPropertyChanged(() => HazErrors);
            }
        }

        /// <summary>Была ли ошибка при применении изменений.
        /// </summary>
        public bool HazErrors
        {
            // Whitespace-only messages count as no error. Setting string.Empty clears the error.
            get => !string.IsNullOrWhiteSpace(ErrorMessage);
        }

        /// <summary>Категория
        /// </summary>
        public CategotyType CatType
        {
            get => _catType;
            private set
            {
                _catType = value;
                OnPropertyChanged(() => CatType);
            }
        }

        /// <summary>Тип.
        /// </summary>
        public RegistryValueKind RegKind
        {
            get => _regKind;
            private set
            {
                _regKind = value;
                OnPropertyChanged(() => RegKind);
            }
        }

        /// <summary>Использовать реест из 64-битной Platform.
        /// Имееет смысл только внутри RegItem.
        /// Возвращает null, если _isLocalMachine=false
        /// </summary>
        protected bool? IsReg64
        {
            get
            {
                // Null is passed to the registry helpers when the value is not under the local
                // machine hive. The 64-bit flag is only passed on for that hive.
                bool? temp = null;

                if (_isLocalMachine)
                {
                    temp = _isProduct64;
                }

                return temp;
            }
        }


        #endregion

        #region public function

        /// <summary>Сконструировать.
        /// </summary>
        /// <param name="name">Отображаемое имя.</param>
        /// <param name="catType">Категория.</param>
        /// <param name="regKind">Тип.</param>
        /// <param name="puthKey">Путь к ключу с настройками.</param>
        /// <param name="nameKey">Имя ключа.</param>
        /// <param name="description">Описание.</param>
        /// <param name="regValueDefault">Значение по-умолчанию</param>
        /// <param name="isProduct64">Вносить изменения в Реест 64-битной Platform.</param>
        /// <param name="isLocalMachine">Использовать Реест из Локального Компьютера.</param>
        public RegItemBase(string name, CategotyType catType, RegistryValueKind regKind, string puthKey, string nameKey, string description, T regValueDefault, bool isProduct64, bool isLocalMachine = false)
        {
            Name = name;

            CatType = catType;

            RegKind = regKind;
            PuthKey = puthKey;
            NameKey = nameKey;
            Description = description;

            // All three start at the default, so a value that cannot be read stays at the default
            // and is not marked changed.
            _regValue = _oldRegValue = _regValueDefault = regValueDefault;


            _isProduct64 = isProduct64;
            _isLocalMachine = isLocalMachine;
        }

        /// <summary>Отменить не применённые изменения.
        /// </summary>
        public void Cancel()
        {
            if (IsChanged)
            {
                // Restores the last read or applied value, not the default.
                RegValue = _oldRegValue;
            }

            // The error is cleared even when there was nothing to undo.
            ErrorMessage = string.Empty;
        }

        /// <summary>Применить изменения
        /// </summary>>
        public abstract void Apply();

        public string ToStringChange()
        {
            // Example: Name "Port", NameKey "P", old 80, new 81 gives Port (P) - "80" => "81".
            return $"{ViewName} - \"{_oldRegValue}\" => \"{RegValue}\"";
        }

        #endregion
    }
}

namespace TaskSchedulerLib.Properties
{
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        internal Resources() {
        }
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TaskSchedulerLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string _copies {
            get {
                return ResourceManager.GetString("_copies", resourceCulture);
            }
        }

        public static string _copy {
            get {
                return ResourceManager.GetString("_copy", resourceCulture);
            }
        }
        
        public static string _day {
            get {
                return ResourceManager.GetString("_day", resourceCulture);
            }
        }

        public static string _days {
            get {
                return ResourceManager.GetString("_days", resourceCulture);
            }
        }

        public static string _from {
            get {
                return ResourceManager.GetString("_from", resourceCulture);
            }
        }

        public static string _week {
            get {
                return ResourceManager.GetString("_week", resourceCulture);
            }
        }
        
        public static string _weeks {
            get {
                return ResourceManager.GetString("_weeks", resourceCulture);
            }
        }

        public static string April {
            get {
                return ResourceManager.GetString("April", resourceCulture);
            }
        }

        public static string August {
            get {
                return ResourceManager.GetString("August", resourceCulture);
            }
        }

        public static string December {
            get {
                return ResourceManager.GetString("December", resourceCulture);
            }
        }

        public static string February {
            get {
                return ResourceManager.GetString("February", resourceCulture);
            }
        }

        public static string First {
            get {
                return ResourceManager.GetString("First", resourceCulture);
            }
        }

        public static string Fourth {
            get {
                return ResourceManager.GetString("Fourth", resourceCulture);
            }
        }
     
        public static string Friday {
            get {
                return ResourceManager.GetString("Friday", resourceCulture);
            }
        }
  
        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }

        public static string January {
            get {
                return ResourceManager.GetString("January", resourceCulture);
            }
        }
 
        public static string July {
            get {
                return ResourceManager.GetString("July", resourceCulture);
            }
        }
        
        public static string June {
            get {
                return ResourceManager.GetString("June", resourceCulture);
            }
        }

        public static string Last {
            get {
                return ResourceManager.GetString("Last", resourceCulture);
            }
        }

        public static string March {
            get {
                return ResourceManager.GetString("March", resourceCulture);
            }
        }
  
        public static string May {
            get {
                return ResourceManager.GetString("May", resourceCulture);
            }
        }
   
        public static string Monday {
            get {
                return ResourceManager.GetString("Monday", resourceCulture);
            }
        }
   
        public static string November {
            get {
                return ResourceManager.GetString("November", resourceCulture);
            }
        }
   
        public static string October {
            get {
                return ResourceManager.GetString("October", resourceCulture);
            }
        }
 
        public static string RecurEvery {
            get {
                return ResourceManager.GetString("RecurEvery", resourceCulture);
            }
        }

        public static string Saturday {
            get {
                return ResourceManager.GetString("Saturday", resourceCulture);
            }
        }

        public static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }

        public static string September {
            get {
                return ResourceManager.GetString("September", resourceCulture);
            }
        }
  
        public static string StartTask {
            get {
                return ResourceManager.GetString("StartTask", resourceCulture);
            }
        }

        public static string Sunday {
            get {
                return ResourceManager.GetString("Sunday", resourceCulture);
            }
        }
 
        public static string Third {
            get {
                return ResourceManager.GetString("Third", resourceCulture);
            }
        }

        public static string Thursday {
            get {
                return ResourceManager.GetString("Thursday", resourceCulture);
            }
        }
  
        public static string Tuesday {
            get {
                return ResourceManager.GetString("Tuesday", resourceCulture);
            }
        }
  
        public static string Wednesday {
            get {
                return ResourceManager.GetString("Wednesday", resourceCulture);
            }
        }
    }
}

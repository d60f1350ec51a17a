using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;


/// <summary>
///   Класс ресурса со строгим типом для поиска локализованных строк и пр.
/// </summary>
// Этот класс создан автоматически классом StronglyTypedResourceBuilder
// с помощью такого средства, как ResGen или Visual Studio.
// Для добавления или удаления члена измените файл .ResX, а затем перезапустите ResGen
// с параметром /str или перестройте свой проект VS.
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal sealed partial class ResourceStrings
{

    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal ResourceStrings()
    {
    }
}

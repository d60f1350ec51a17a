namespace ResourcesManaged.ViewModel
{
    using ProductPathInfo;
    using BrineLia;

    public class AboutVM : BaseViewModel
    {
        public AboutVM()
            : base(null)
        {
        }

        public string AssemblyTitle
        {
            get { return ProductPathInfo.AssemblyTitle; }
        }

        public string ProductVersion
        {
            get { return ProductPathInfo.ProductVersion; }
        }

        public string ProductCopyright
        {
            get { return ProductPathInfo.ProductCopyright; }
        }

        public string ProductApplicationName
        {
            get { return ProductPathInfo.ProductApplicationName; }
        }

        /// <summary>
        /// Empty because the class holds no fields of its own.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}

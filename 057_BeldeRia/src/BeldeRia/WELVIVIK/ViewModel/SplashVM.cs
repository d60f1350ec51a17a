/*
 * Splash-screen view model with a description text and the product name as its title. The
 * description starts as the loading message resource and raises change notification when it is
 * replaced. Dispose does nothing.
 */
using BeldeRia.Properties;
using BrineLia;
using System.Linq.Expressions;

namespace BeldeRia.WELVIVIK.ViewModel
{
    public class SplashVM : BaseViewModel
    {
        string _descriptionSplash = WELVIVIKResource.MsgLoadMC;
        public string DescriptionSplash
        {
            get { return _descriptionSplash; }
            set { _descriptionSplash = value; OnPropertyChanged(() => DescriptionSplash); }
        }

        public string Title
        {
            get
            {

                return ProductPathInfo.ProductPathInfo.ProductName;
            }
        }

        public SplashVM() : base(null)
        {
        }

        public override void Dispose()
        {

        }

    }
}

/*
 * Page renderer that, when disposed, removes its page from the shared-transition maps before
 * normal disposal.
 */
using System;
using Android.Content;
using Plugin.SharedTransitions;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MvxBasePageRenderer : PageRenderer
    {
        public MvxBasePageRenderer(Context context) : base(context)
        {
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (Element != null)
                {
                    // The page is removed from the map of the application's main page and from the
                    // map of its own parent, whichever of them is a shared transition container.
                    if (Xamarin.Forms.Application.Current.MainPage is ISharedTransitionContainer containerPage)
                    {
                        containerPage.TransitionMap.RemoveFromPage(Element);
                    }
                    if (Element.Parent is ISharedTransitionContainer parent)
                    {
                        parent.TransitionMap.RemoveFromPage(Element);
                    }
                }
            }
            catch (Exception e) { }
            finally
            {
                // This runs even when the removal throws, so the base renderer is still disposed.
                base.Dispose(disposing);
            }
            
        }
    }
}

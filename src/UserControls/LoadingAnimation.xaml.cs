/*
 * Plays a looping rotation storyboard only while the control is visible. The storyboard is looked
 * up once at construction, and visibility changes start or stop it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WindowsFirewallControl.UserControls
{
    /// <summary>
    ///     Interaction logic for LoadingAnimation.xaml.
    /// </summary>
    public partial class LoadingAnimation : UserControl
    {
        private readonly Storyboard storyBoard;

        public LoadingAnimation()
        {
            InitializeComponent();
            // TryFindResource returns null when the resource is missing, and the handler then does
            // nothing.
            storyBoard = TryFindResource("RotateStoryboard") as Storyboard;
            IsVisibleChanged += VisibilityChanged;
        }

        private void VisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (storyBoard == null)
                return;

            // The visibility event passes its new value boxed, so it is cast back to bool.
            if (e.NewValue != null && (bool)e.NewValue )
            {
                storyBoard.Begin();
                storyBoard.Resume();
            }
            else 
            {
                storyBoard.Stop();
            }
        }
    }
}

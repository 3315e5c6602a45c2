using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Markup;

namespace WindowsFirewallControl.UserControls
{
    /// <summary>
    ///     Interaction logic for LoadingAnimation.xaml.
    /// </summary>
    public class LoadingAnimation : UserControl, IComponentConnector
    {
        private readonly Storyboard storyBoard;

        internal RotateTransform GridRotate;

        private bool _contentLoaded;

        public LoadingAnimation()
        {
            InitializeComponent();
            storyBoard = TryFindResource("RotateStoryboard") as Storyboard;
            IsVisibleChanged += VisibilityChanged;
        }

        private void VisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (storyBoard == null)
                return;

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
        /// <summary>
        ///     InitializeComponent
        /// </summary>
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "8.0.18.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            var resourceLocater = new Uri("/wfc6setup;component/usercontrols/loadinganimation.xaml",
                UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "8.0.18.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                GridRotate = (RotateTransform)target;
                return;
            }

            _contentLoaded = true;
        }
    }
}

/*
 * Gives setup steps a shared base whose constructor picks up the single progress and completion
 * data objects held by the data factory, along with an error flag.
 */
namespace WindowsFirewallControl.Common {
    using global::WindowsFirewallControl.Data;
    using global::WindowsFirewallControl.Factory;

    public abstract class SetupBase: BasePropertyChanged {

        protected SetupBase() {
            this.Progress = DataFactory.Get.DataProgress;
            this.DataCompleted = DataFactory.Get.DataCompleted;
        }

        internal DataProgress Progress {
            get;
        }
        internal DataCompleted DataCompleted {
            get;
            set;
        }

        internal bool HasErrors {
            get;
            set;
        }

        /// <summary>
        /// Derived steps implement this, and the result text defaults to an empty string when
        /// omitted.
        /// </summary>
        internal abstract void ReportProgress(int percentage, string result = "");
    }
}

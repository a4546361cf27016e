/*
 * Provides translated labels for the device editor views, all looked up in a language chosen per
 * instance. Each label getter translates its key on every read, and assigning any label only
 * raises a change notification. Changing CurrentLanguage assigns an empty string to every label,
 * so bindings re-read them in the new language, and then notifies the language property itself.
 * The constructor takes the starting language from the translator resolved from the container.
 */
using OBLAVIK.GUS.Support;
using OBLAVIK.GUS.Support.Ioc;
using OBLAVIK.Support.Interfaces;
using OBLAVIK.Support.Interfaces.Ioc;

namespace OBLAVIK.GUS.Model
{

    // Same translated texts for all UserControl test devices
    public class SharedTranslatedTextsModel : NotifyPropertyChanged
    {
        public string DriverText
        {
            get { return Translate("Driver"); }
            set { OnPropertyChanged("DriverText"); }
        }
        public string NameText
        {
            get { return Translate("Name"); }
            set { OnPropertyChanged("NameText"); }
        }
        public string ApplicationText
        {
            get { return Translate("Application"); }
            set { OnPropertyChanged("ApplicationText"); }
        }
        public string DeviceText
        {
            get { return Translate("Device"); }
            set { OnPropertyChanged("DeviceText"); }
        }
        public string TestInterfaceText
        {
            get { return Translate("Test Interface"); }
            set { OnPropertyChanged("TestInterfaceText"); }
        }
        public string IsAvailableText
        {
            get { return Translate("Use in Test"); }
            set { OnPropertyChanged("IsAvailableText"); }
        }
        public string ProjectText
        {
            get { return Translate("Project"); }
            set { OnPropertyChanged("ProjectText"); }
        }
        public string CfgProjectText
        {
            get { return Translate("CfgProject"); }
            set { OnPropertyChanged("CfgProjectText"); }
        }
        public string ActiveProjectText
        {
            get { return Translate("ActiveProject"); }
            set { OnPropertyChanged("ActiveProjectText"); }
        }

        public string SaveText
        {
            get { return Translate("Save"); }
            set { OnPropertyChanged("SaveText"); }
        }
        public string CancelText
        {
            get { return Translate("Cancel"); }
            set { OnPropertyChanged("CancelText"); }
        }


        public string CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                // Setting the same language is ignored, so no labels are refreshed.
                if (_currentLanguage != value)
                {
                    _currentLanguage = value;
                    UpdateTranslatedTexts();
                    OnPropertyChanged("CurrentLanguage");
                }
            }
        }
        /// <summary>
        /// Internal, so setting the field directly skips the label refresh and notification.
        /// </summary>
        internal string _currentLanguage;

        internal ITranslator Translator { get; set; }

        public SharedTranslatedTextsModel()
        {
            var container = ContainerProvider.Container;
            Translator = container.GetInstance<ITranslator>();
            _currentLanguage = Translator.CurrentLanguage;
        }

        /// <summary>
        /// Passes CurrentLanguage explicitly. The other models in this document call the
        /// one-argument Translate, which leaves the language to the translator.
        /// </summary>
        public string Translate(string toTranslate) { return Translator.Translate(toTranslate, CurrentLanguage); }

        /// <summary>
        /// The assigned values are discarded by the setters; only the notifications matter. A
        /// subclass that adds labels can override this to notify them as well.
        /// </summary>
        protected virtual void UpdateTranslatedTexts()
        {
            DriverText = "";
            ApplicationText = "";
            NameText = "";
            DeviceText = "";
            TestInterfaceText = "";
            IsAvailableText = "";
            ProjectText = "";
            CfgProjectText = "";
            ActiveProjectText = "";
            SaveText = "";
            CancelText = "";
        }
    }
}

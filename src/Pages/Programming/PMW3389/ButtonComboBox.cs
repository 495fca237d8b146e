/*
 * Presents a combo box of mouse buttons and keeps it in step with the ButtonId dependency
 * property. Setting ButtonId runs a property-changed callback that selects the matching combo box
 * item. Any selection change in the inner combo box is re-raised to listeners as this control's
 * own SelectionChanged event. The constructor gives each image a ButtonId in its Tag, and each
 * item's Tag is expected to hold one of those images. Event_ButtonSelect_SelectionChanged can
 * therefore turn a selected item back into a ButtonId and store its image. SetImage then copies
 * that stored image onto another Image element.
 */
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;

namespace RATDWS.Pages.Programming.PMW3389
{
    /// <summary>
    /// Interaction logic for ButtonComboBox.xaml
    /// </summary>
    public partial class ButtonComboBox : UserControl
    {
        #region Dependancy Properties

        /// <summary>
        /// Registers ButtonId with Undefined as its default, and AffectsRender makes WPF re-render
        /// the control when the value changes. Event_OnButtonIdPropertyChanged forwards every real
        /// change to the instance. Undefined has no case in OnButtonIdPropertyChanged, so a new
        /// control leaves the combo box selection untouched until a listed ButtonId is assigned.
        /// </summary>
        public static readonly DependencyProperty ButtonIdProperty = DependencyProperty.Register("ButtonId", typeof (RatDWSInterface.ButtonId), typeof (ButtonComboBox), new FrameworkPropertyMetadata(RatDWSInterface.ButtonId.Undefined,
                                                                                                                                                                                                            FrameworkPropertyMetadataOptions.AffectsRender,
                                                                                                                                                                                                            Event_OnButtonIdPropertyChanged));
        #endregion

        #region Constructor && Destructor

        public ButtonComboBox()
        {
            // InitializeComponent must run first, because it creates the named elements that the
            // following lines tag and subscribe to.
            InitializeComponent();

            // set the button Id's this control will use
            w_noButtonImage.Tag = RatDWSInterface.ButtonId.UnSelected;
            // Event_ButtonSelect_SelectionChanged reads each image's Tag back as a ButtonId. For
            // example, if the selected item's Tag is w_backButtonImage, the control's ButtonId
            // becomes ButtonId.Back.
            w_rightButtonImage.Tag = RatDWSInterface.ButtonId.RightMouseButton;
            w_scrollWheelButtonImage.Tag = RatDWSInterface.ButtonId.ScrollWheelClick;
            w_forwardsButtonImage.Tag = RatDWSInterface.ButtonId.Forwards;
            w_backButtonImage.Tag = RatDWSInterface.ButtonId.Back;
            w_precsionAimImage.Tag = RatDWSInterface.ButtonId.PrecisionAimButton;
            w_dpiButtonImage.Tag = RatDWSInterface.ButtonId.DpiButton;
            w_profileButtonImage.Tag = RatDWSInterface.ButtonId.ProfileButton;
            w_thumbWheelLeftImage.Tag = RatDWSInterface.ButtonId.ThumbWheelLeft;
            w_thumbWheelRightImage.Tag = RatDWSInterface.ButtonId.ThumbWheelRight;
            w_scrollWheelForwardImage.Tag = RatDWSInterface.ButtonId.ScrollWheelForwards;
            w_scrollWheelBackImage.Tag = RatDWSInterface.ButtonId.ScrollWheelBack;
            w_tileWheelLeftImage.Tag = RatDWSInterface.ButtonId.TileWheelLeft;
            w_tileWheelRightImage.Tag = RatDWSInterface.ButtonId.TileWheelRight;

            // Every selection change of the inner combo box is passed on through the
            // SelectionChanged event below. This includes changes caused by setting SelectedItem
            // in OnButtonIdPropertyChanged, not only user picks.
            w_buttonSelection.SelectionChanged += this.Event_ButtonSelection_SelectionChanged;
        }

        #endregion

        // Bubble the event.
        public event SelectionChangedEventHandler SelectionChanged;

        #region Properties

        public Image Image
        {
            // Returns whatever Event_ButtonSelect_SelectionChanged last stored, and is null until
            // that handler has stored an image.
            get { return m_selectedImage; }
        }

        [System.ComponentModel.Category("Button Combo Box")]
        public RatDWSInterface.ButtonId ButtonId
        {
            // The getter unboxes the stored value. The setter goes through SetValue, so WPF
            // invokes the property-changed callback only when the new value differs from the
            // current one.
            get { return (RatDWSInterface.ButtonId) GetValue(ButtonIdProperty); }
            set { SetValue(ButtonIdProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Changes only the visible text of each item, while the item objects and their Tags stay
        /// the same. As a result, the current selection and ButtonId are kept when the language
        /// changes.
        /// </summary>
        public void ApplyLocalizationStrings()
        {
            w_noButtonItem.Content = Localize.NoButton;
            w_rightButtonItem.Content = Localize.RightMouseButton;
            w_scrollWheelButtonItem.Content = Localize.ScrollWheelButton;
            w_forwardsButtonItem.Content = Localize.ForwardsButton;
            w_backButtonItem.Content = Localize.BackButton;
            w_precsionAimItem.Content = Localize.PrecisionAimButton;
            w_dpiButtonItem.Content = Localize.DpiButton;
            w_profileButtonItem.Content = Localize.Profile;
            w_thumbWheelLeftItem.Content = Localize.ScrollWheelright;
            w_thumbWheelRightItem.Content = Localize.ScrollWheelLeft;
            w_scrollWheelForwardItem.Content = Localize.ScrollWheelForward;
            w_scrollWheelBackItem.Content = Localize.ScrollWheelBack;
            w_tileWheelLeftItem.Content = Localize.ThumbScrollLeft;
            w_tileWheelRightItem.Content = Localize.ThumbScrollRight;
        }

        /// <summary>
        /// copies the selected image to the given destination.
        /// </summary>
        /// <param name="destination"> the device that gets the image</param>
        public void SetImage(Image destination)
        {
            // Copies both Source and Opacity, so the destination also takes on the selected
            // image's transparency. The Image property must already hold an image when this is
            // called.
            destination.Source = Image.Source;
            destination.Opacity = Image.Opacity;
        }

        #endregion

        #region Dependancy Property Delegates

        /// <summary>
        /// Maps each listed ButtonId to its combo box item by reference; for example, assigning
        /// ButtonId.DpiButton selects w_dpiButtonItem. Any other value, such as Undefined, matches
        /// no case and leaves the current selection as it is. Setting SelectedItem here raises the
        /// inner SelectionChanged, so this control's listeners also hear about changes made in
        /// code.
        /// </summary>
        protected void OnButtonIdPropertyChanged(RatDWSInterface.ButtonId oldValue, RatDWSInterface.ButtonId newValue)
        {
            switch (newValue)
            {
                case RatDWSInterface.ButtonId.UnSelected:
                    w_buttonSelection.SelectedItem = w_noButtonItem;
                    break;

                case RatDWSInterface.ButtonId.RightMouseButton:
                    w_buttonSelection.SelectedItem = w_rightButtonItem;
                    break;

                case RatDWSInterface.ButtonId.ScrollWheelClick:
                    w_buttonSelection.SelectedItem = w_scrollWheelButtonItem;
                    break;

                case RatDWSInterface.ButtonId.Back:
                    w_buttonSelection.SelectedItem = w_backButtonItem;
                    break;

                case RatDWSInterface.ButtonId.Forwards:
                    w_buttonSelection.SelectedItem = w_forwardsButtonItem;
                    break;

                case RatDWSInterface.ButtonId.PrecisionAimButton:
                    w_buttonSelection.SelectedItem = w_precsionAimItem;
                    break;

                case RatDWSInterface.ButtonId.DpiButton:
                    w_buttonSelection.SelectedItem = w_dpiButtonItem;
                    break;

                case RatDWSInterface.ButtonId.ProfileButton:
                    w_buttonSelection.SelectedItem = w_profileButtonItem;
                    break;

                case RatDWSInterface.ButtonId.ThumbWheelLeft:
                    w_buttonSelection.SelectedItem = w_thumbWheelLeftItem;
                    break;

                case RatDWSInterface.ButtonId.ThumbWheelRight:
                    w_buttonSelection.SelectedItem = w_thumbWheelRightItem;
                    break;

                case RatDWSInterface.ButtonId.ScrollWheelForwards:
                    w_buttonSelection.SelectedItem = w_scrollWheelForwardItem;
                    break;

                case RatDWSInterface.ButtonId.ScrollWheelBack:
                    w_buttonSelection.SelectedItem = w_scrollWheelBackItem;
                    break;

                case RatDWSInterface.ButtonId.TileWheelLeft:
                    w_buttonSelection.SelectedItem = w_tileWheelLeftItem;
                    break;

                case RatDWSInterface.ButtonId.TileWheelRight:
                    w_buttonSelection.SelectedItem = w_tileWheelRightItem;
                    break;
            }
        }

        /// <summary>
        /// Static callback registered with the dependency property; WPF passes the owning object
        /// and the old and new values boxed.
        /// </summary>
        private static void Event_OnButtonIdPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ButtonComboBox buttonCombBox = d as ButtonComboBox;

            // If the object is not a ButtonComboBox, nothing happens. Otherwise both values are
            // unboxed to ButtonId before the instance method runs.
            if (buttonCombBox != null)
                buttonCombBox.OnButtonIdPropertyChanged((RatDWSInterface.ButtonId) e.OldValue, (RatDWSInterface.ButtonId) e.NewValue);
        }

        #endregion Dependancy Property Delegates

        #region Delegates

        /// <summary>
        /// Re-raises the event with this control as sender but leaves the inner event args
        /// unchanged, so AddedItems and RemovedItems still hold ComboBoxItem objects. Nothing
        /// happens if no one has subscribed.
        /// </summary>
        private void Event_ButtonSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // bubble the event
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        /// <summary>
        /// Returns the Image held in the selected ComboBoxItem's Tag. It returns null when nothing
        /// is selected, when the selection is not a ComboBoxItem, or when that item's Tag is not an
        /// Image.
        /// </summary>
        private Image GetSelectedImage()
        {
            Image image = null;
            ComboBoxItem comboBoxItem = null;

            if (w_buttonSelection.SelectedItem != null)
            {
                comboBoxItem = w_buttonSelection.SelectedItem as ComboBoxItem;
                if (comboBoxItem != null)
                    image = comboBoxItem.Tag as Image;
            }

            return image;
        }

        /// <summary>
        /// Resolves a selection in two hops: first the item's Tag to an Image via GetSelectedImage,
        /// then that Image's Tag to the ButtonId set in the constructor. Writing ButtonId runs
        /// OnButtonIdPropertyChanged only if the value changed, and that callback then selects the
        /// item that is already selected.
        /// </summary>
        private void Event_ButtonSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            m_selectedImage = GetSelectedImage();

            ButtonId = (RatDWSInterface.ButtonId) m_selectedImage.Tag;
        }

        #endregion Delegates

        #region Data
        /// <summary>
        /// Image of the current selection, read through the Image property and SetImage.
        /// </summary>
        Image m_selectedImage;
        #endregion Data
    }
}

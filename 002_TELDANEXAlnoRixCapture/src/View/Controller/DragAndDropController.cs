/*
 * Holds shared drag-and-drop state for list-box items in the scan views. It keeps a shared
 * instance from singleton(), the current drag rectangle, the drag start point, a dragging flag and
 * the ghost adorners. It also keeps weak references to the item collections, the adorner layer,
 * the list box and the dragged item. Assigning MouseDragArea raises MouseDragAreaChanged, which
 * listeners can join through the nested weak event manager so the controller does not keep them
 * alive. The weakly held properties return null once their target was collected or cleared, so
 * callers must check for null before use.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.View.UIParts;

namespace TELDANEX.AlnoRix.Capture.View.Controller
{
    /// <summary>
    /// Drag And Drop Controller Class
    /// <para> file name:DragAndDropController.cs</para>
    /// </summary>
    public class DragAndDropController
    {
        #region Property
        /// <summary>
        /// Mouse Drag Area
        /// </summary>
        Rect _mouseDragArea;

        /// <summary>
        /// Weak reference to the browse-line item collection; read and written only through
        /// itemsList.
        /// </summary>
        WeakReference _itemListRef;

        /// <summary>
        /// Weak reference to the thumbnail-line item collection; read and written only through
        /// itemsListThumbnail.
        /// </summary>
        WeakReference _itemListRefThumbnail;


        /// <summary>
        /// Weak reference to the adorner layer that hosts the drag ghosts; accessed through
        /// adornerLayer.
        /// </summary>
        WeakReference _adornerLayer;

        /// <summary>
        /// Weak reference to the list box where the drag started; accessed through baseListBox.
        /// </summary>
        WeakReference _baseListBox;

        /// <summary>
        /// Weak reference to the list box item being dragged; accessed through DraggingItem.
        /// </summary>
        WeakReference _draggingItem;

        #endregion

        #region Event

        /// <summary>
        /// Mouse Drag Area Changed Event Args
        /// </summary>
        public class MouseDragAreaChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Mouse Drag Area
            /// </summary>
            public System.Windows.Rect MouseDragArea { get; set; }

            /// <summary>
            /// construct
            /// </summary>
            /// <param name="area"></param>
            public MouseDragAreaChangedEventArgs(Rect area)
            {
                // The rectangle is a value copy, so later changes to the controller's area do not
                // alter these args.
                MouseDragArea = area;
            }
        }

        /// <summary>
        /// Relays MouseDragAreaChanged to listeners that are held weakly, so a listener that never
        /// calls RemoveListener can still be garbage collected.
        /// </summary>
        public class MouseDragAreaChangedEventManager : WeakEventManager
        {
            public static void AddListener(DragAndDropController source,
                                                IWeakEventListener iListener)
            {
                // Registers the listener for this source; WPF calls StartListening when the first
                // listener for that source is added.
                currentManager.ProtectedAddListener(source, iListener);
            }

            public static void RemoveListener(DragAndDropController source,
                                                    IWeakEventListener iListener)
            {
                currentManager.ProtectedRemoveListener(source, iListener);
            }

            /// <summary>
            /// Creates the manager on first access and registers it with WPF, so AddListener and
            /// RemoveListener always work on the same instance.
            /// </summary>
            private static MouseDragAreaChangedEventManager currentManager
            {
                get
                {
                    Type managerType = typeof(MouseDragAreaChangedEventManager);

                    MouseDragAreaChangedEventManager iManager =
                                (MouseDragAreaChangedEventManager)GetCurrentManager(managerType);

                    if (iManager == null)
                    {
                        iManager = new MouseDragAreaChangedEventManager();
                        SetCurrentManager(managerType, iManager);
                    }

                    return iManager;
                }
            }

            /// <summary>
            /// Hooks the real event once, so a single handler serves every weak listener of that
            /// source.
            /// </summary>
            protected override void StartListening(Object source)
            {
                ((DragAndDropController)source).MouseDragAreaChanged +=
                    new EventHandler<MouseDragAreaChangedEventArgs>(OnMouseDragAreaChanged);
            }

            /// <summary>
            /// Unhooks the real event when WPF no longer needs to listen to this source.
            /// </summary>
            protected override void StopListening(Object source)
            {
                ((DragAndDropController)source).MouseDragAreaChanged -=
                    OnMouseDragAreaChanged;
            }

            private void OnMouseDragAreaChanged(Object sender, MouseDragAreaChangedEventArgs e)
            {
                // Passes the event to each live weak listener through its ReceiveWeakEvent.
                DeliverEvent(sender, e);
            }
        }

        /// <summary>
        /// Mouse Drag Area Changed Event
        /// </summary>
        public event EventHandler<MouseDragAreaChangedEventArgs> MouseDragAreaChanged;

        #endregion

        #region method
        /// <summary>
        /// The control's DataContext must be a ScanBrowseLineViewModel; another type makes the cast
        /// throw, and a null DataContext throws on the property access.
        /// </summary>
        public static System.Collections.ObjectModel.Collection<ScanBrowseItemViewModel> ItemsSource(
                                                                UIParts.ScanBrowseLineView control)
        {
            return
                ((ScanBrowseLineViewModel)control.DataContext).ItemsSource;
        }

        /// <summary>
        /// Same contract as ItemsSource, but the DataContext must be a ScanThumbnailLineViewModel.
        /// </summary>
        public static System.Collections.ObjectModel.Collection<ScanThumbnailItemViewModel> ItemsSourceThumbnail(
                                                                UIParts.ScanThumbnailLineView control)
        {
            return
                ((ScanThumbnailLineViewModel)control.DataContext).ItemsSource;
        }

        /// <summary>
        /// Returns the shared instance and creates it on the first call.
        /// </summary>
        public static DragAndDropController singleton()
        {
            if (singletonInstance == null)
            {
                singletonInstance = new DragAndDropController();
            }

            return singletonInstance;
        }

        /// <summary>
        /// Sends the current MouseDragArea to subscribers; does nothing when there are none.
        /// </summary>
        protected virtual void OnMouseDragAreaChanged()
        {
            if (MouseDragAreaChanged != null)
            {
                MouseDragAreaChanged(this, new MouseDragAreaChangedEventArgs(MouseDragArea));
            }
        }

        #endregion

        #region static property
        static DragAndDropController singletonInstance;
        #endregion

        /// <summary>
        /// construct
        /// </summary>
        public DragAndDropController()
        {
            // none
        }

        /// <summary>
        /// Every assignment raises MouseDragAreaChanged, even when the new rectangle equals the old
        /// one.
        /// </summary>
        public Rect MouseDragArea
        {
            get { return _mouseDragArea; }
            set
            {
                _mouseDragArea = value;
                OnMouseDragAreaChanged();
            }
        }

        /// <summary>
        /// Holds the collection only weakly; assigning null clears the reference, and the getter
        /// returns null when nothing is set or the collection was collected.
        /// </summary>
        public ObservableCollection<ScanBrowseItemViewModel> itemsList
        {
            get
            {
                if (_itemListRef == null || !_itemListRef.IsAlive)
                {
                    return null;
                }

                return _itemListRef.Target as ObservableCollection<ScanBrowseItemViewModel>;
            }

            set
            {
                if (value == null)
                {
                    _itemListRef = null;
                    return;
                }

                _itemListRef = new WeakReference(value);
            }
        }

        /// <summary>
        /// Same weak-reference rules as itemsList, for the thumbnail item collection.
        /// </summary>
        public ObservableCollection<ScanThumbnailItemViewModel> itemsListThumbnail
        {
            get
            {
                if (_itemListRefThumbnail == null || !_itemListRefThumbnail.IsAlive)
                {
                    return null;
                }

                return _itemListRefThumbnail.Target as ObservableCollection<ScanThumbnailItemViewModel>;
            }

            set
            {
                if (value == null)
                {
                    _itemListRefThumbnail = null;
                    return;
                }

                _itemListRefThumbnail = new WeakReference(value);
            }
        }

        /// <summary>
        /// Same weak-reference rules; null means no layer is set or the layer was collected.
        /// </summary>
        public AdornerLayer adornerLayer
        {
            get
            {
                if (_adornerLayer == null || !_adornerLayer.IsAlive)
                {
                    return null;
                }

                return _adornerLayer.Target as AdornerLayer;
            }
            set
            {
                if (value == null)
                {
                    _adornerLayer = null;
                    return;
                }

                _adornerLayer = new WeakReference(value);
            }
        }

        /// <summary>
        /// Same weak-reference rules, for the list box where the drag started.
        /// </summary>
        public ListBox baseListBox
        {
            get
            {
                if (_baseListBox == null || !_baseListBox.IsAlive)
                {
                    return null;
                }

                return _baseListBox.Target as ListBox;
            }
            set
            {
                if (value == null)
                {
                    _baseListBox = null;
                    return;
                }

                _baseListBox = new WeakReference(value);
            }
        }

        public bool DraggingMode { get; set; }

        /// <summary>
        /// Same weak-reference rules; a collected item reads back as null while DraggingMode may
        /// still be true.
        /// </summary>
        public ListBoxItem DraggingItem
        {
            get
            {
                if (_draggingItem == null || !_draggingItem.IsAlive)
                {
                    return null;
                }

                return _draggingItem.Target as ListBoxItem;
            }
            set
            {
                if (value == null)
                {
                    _draggingItem = null;
                    return;
                }

                _draggingItem = new WeakReference(value);
            }
        }

        public Point DragStartPoint { get; set; }

        /// <summary>
        /// Strongly held list of ghost adorners for the current drag; unlike the references above,
        /// it keeps them alive.
        /// </summary>
        public Collection<DragAdorner> DragGhosts { get; set; }
    }
}

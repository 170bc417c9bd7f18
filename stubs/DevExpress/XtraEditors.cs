// Stand-in for the DevExpress WinForms controls: the DevExpress.XtraEditors editors the project
// uses (ButtonEdit, ComboBoxEdit), their settings (DevExpress.XtraEditors.Repository) and their
// buttons and events (DevExpress.XtraEditors.Controls), written from the project's callers on
// System.Windows.Forms. The editors paint their text and buttons, raise ButtonClick for a pressed
// button, and the combo box drops down its items on its Combo button or its text.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
   /// <summary>
   /// A text box with buttons at its right edge. With TextEditStyle HideTextEditor the buttons
   /// fill the whole editor. Pressing a button with the left mouse button raises ButtonClick.
   /// </summary>
   public class ButtonEdit : Control
   {
      private RepositoryItemButtonEdit m_Properties;

      public ButtonEdit()
      {
         SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true );
         m_Properties = CreateProperties();
         m_Properties.OwnerEdit = this;
      }

      internal virtual RepositoryItemButtonEdit CreateProperties()
      {
         return new RepositoryItemButtonEdit();
      }

      public RepositoryItemButtonEdit Properties
      {
         get { return m_Properties; }
      }

      public event ButtonPressedEventHandler ButtonClick;

      internal virtual string DisplayText
      {
         get { return Text; }
      }

      private AppearanceObject EditAppearance()
      {
         AppearanceObject defaults = new AppearanceObject();
         defaults.BackColor = SystemColors.Window;
         defaults.ForeColor = SystemColors.WindowText;
         defaults.Font = Font;
         return AppearanceObject.Combine( m_Properties.Appearance, defaults );
      }

      /// <summary>
      /// The bounds of each button, laid from the right edge leftwards in reverse order, so the
      /// first button is the leftmost. A button of width 0 or less is as wide as the editor is
      /// high (Combo) or as its caption (others); with HideTextEditor such buttons share the
      /// width the fixed-width buttons leave.
      /// </summary>
      private Rectangle[] CalcButtonBounds( Font font )
      {
         EditorButtonCollection buttons = m_Properties.Buttons;
         Rectangle client = ClientRectangle;
         bool hideText = m_Properties.TextEditStyle == TextEditStyles.HideTextEditor;
         int[] widths = new int[ buttons.Count ];
         int fixedWidth = 0;
         int autoCount = 0;
         for ( int i = 0; i < buttons.Count; i++ )
         {
            if ( buttons[ i ].Width > 0 )
            {
               widths[ i ] = buttons[ i ].Width;
               fixedWidth += widths[ i ];
            }
            else if ( hideText )
            {
               autoCount++;
            }
            else if ( buttons[ i ].Kind == ButtonPredefines.Combo )
            {
               widths[ i ] = client.Height;
            }
            else
            {
               widths[ i ] = TextRenderer.MeasureText( buttons[ i ].Caption ?? string.Empty, font ).Width + 8;
            }
         }
         if ( autoCount > 0 )
         {
            int share = Math.Max( 0, client.Width - fixedWidth ) / autoCount;
            for ( int i = 0; i < buttons.Count; i++ )
            {
               if ( buttons[ i ].Width <= 0 )
               {
                  widths[ i ] = share;
               }
            }
         }
         Rectangle[] result = new Rectangle[ buttons.Count ];
         int right = client.Right;
         for ( int i = buttons.Count - 1; i >= 0; i-- )
         {
            right -= widths[ i ];
            result[ i ] = new Rectangle( right, client.Top, widths[ i ], client.Height );
         }
         return result;
      }

      /// <summary>
      /// Only the text and buttons are painted, and nothing here takes keyboard input, so the text
      /// cannot be typed in this stub. DevExpress's ButtonEdit is an editable text box unless
      /// TextEditStyle turns editing off. No editor border is drawn either, whatever
      /// Properties.BorderStyle holds.
      /// </summary>
      protected override void OnPaint( PaintEventArgs e )
      {
         AppearanceObject appearance = EditAppearance();
         GraphicsCache cache = new GraphicsCache( e.Graphics );
         appearance.FillRectangle( cache, ClientRectangle );
         Rectangle[] bounds = CalcButtonBounds( appearance.Font );
         if ( m_Properties.TextEditStyle != TextEditStyles.HideTextEditor )
         {
            int textRight = bounds.Length > 0 ? bounds[ 0 ].Left : ClientRectangle.Right;
            appearance.DrawString( cache, DisplayText, new Rectangle( 2, 0, textRight - 2, ClientRectangle.Height ) );
         }
         for ( int i = 0; i < bounds.Length; i++ )
         {
            DrawButton( cache, m_Properties.Buttons[ i ], bounds[ i ], appearance );
         }
         base.OnPaint( e );
      }

      private static void DrawButton( GraphicsCache cache, EditorButton button, Rectangle r, AppearanceObject editAppearance )
      {
         if ( r.Width <= 0 || r.Height <= 0 )
         {
            return;
         }
         AppearanceObject appearance = AppearanceObject.Combine( button.Appearance, editAppearance );
         if ( appearance.TextOptions.HAlignment == HorzAlignment.Default )
         {
            appearance.TextOptions.HAlignment = HorzAlignment.Center;
         }
         appearance.FillRectangle( cache, r );
         Color border = appearance.BorderColor.IsEmpty ? SystemColors.ControlDark : appearance.BorderColor;
         using ( Pen pen = new Pen( border ) )
         {
            cache.Graphics.DrawRectangle( pen, r.X, r.Y, r.Width - 1, r.Height - 1 );
         }
         if ( button.Kind == ButtonPredefines.Combo )
         {
            int size = Math.Max( 2, Math.Min( r.Width, r.Height ) / 4 );
            Point center = new Point( r.Left + r.Width / 2, r.Top + r.Height / 2 );
            Point[] points = new Point[] { new Point( center.X - size, center.Y - size / 2 ),
               new Point( center.X + size, center.Y - size / 2 ), new Point( center.X, center.Y + size / 2 + 1 ) };
            using ( SolidBrush brush = new SolidBrush( appearance.ForeColor ) )
            {
               cache.Graphics.FillPolygon( brush, points );
            }
         }
         else
         {
            appearance.DrawString( cache, button.Caption, r );
         }
      }

      protected override void OnMouseDown( MouseEventArgs e )
      {
         base.OnMouseDown( e );
         if ( e.Button != MouseButtons.Left )
         {
            return;
         }
         Rectangle[] bounds = CalcButtonBounds( EditAppearance().Font );
         for ( int i = 0; i < bounds.Length; i++ )
         {
            if ( bounds[ i ].Contains( e.Location ) )
            {
               OnButtonPressed( m_Properties.Buttons[ i ] );
               return;
            }
         }
         OnTextAreaPressed();
      }

      internal virtual void OnButtonPressed( EditorButton button )
      {
         if ( ButtonClick != null )
         {
            ButtonClick( this, new ButtonPressedEventArgs( button ) );
         }
      }

      internal virtual void OnTextAreaPressed()
      {
      }
   }

   /// <summary>
   /// A ButtonEdit that shows the selected item of Properties.Items. Its Combo button (and its
   /// text) drops the items down; choosing one sets SelectedIndex, and a change of selection
   /// raises Properties.SelectedValueChanged. Closed is raised when the drop-down closes.
   /// Clearing the items clears the selection.
   /// </summary>
   public class ComboBoxEdit : ButtonEdit
   {
      private int m_SelectedIndex = -1;
      private ContextMenuStrip m_Popup;

      internal override RepositoryItemButtonEdit CreateProperties()
      {
         return new RepositoryItemComboBox();
      }

      public new RepositoryItemComboBox Properties
      {
         get { return (RepositoryItemComboBox)base.Properties; }
      }

      public event ClosedEventHandler Closed;

      /// <summary>
      /// The index of the selected item, -1 for none. An index past the items selects nothing.
      /// </summary>
      public int SelectedIndex
      {
         get { return m_SelectedIndex; }
         set
         {
            if ( value >= Properties.Items.Count )
            {
               value = -1;
            }
            if ( value != m_SelectedIndex )
            {
               m_SelectedIndex = value;
               Invalidate();
               Properties.RaiseSelectedValueChanged( this );
            }
         }
      }

      public object SelectedItem
      {
         get
         {
            if ( m_SelectedIndex < 0 )
            {
               return null;
            }
            return Properties.Items[ m_SelectedIndex ];
         }
      }

      internal override string DisplayText
      {
         get { return Convert.ToString( SelectedItem, CultureInfo.CurrentCulture ); }
      }

      internal void OnItemsCleared()
      {
         m_SelectedIndex = -1;
         Invalidate();
      }

      internal override void OnButtonPressed( EditorButton button )
      {
         base.OnButtonPressed( button );
         if ( button.Kind == ButtonPredefines.Combo )
         {
            ShowPopup();
         }
      }

      internal override void OnTextAreaPressed()
      {
         ShowPopup();
      }

      private void ShowPopup()
      {
         if ( m_Popup == null )
         {
            m_Popup = new ContextMenuStrip();
            m_Popup.Closed += Popup_Closed;
         }
         m_Popup.Items.Clear();
         for ( int i = 0; i < Properties.Items.Count; i++ )
         {
            ToolStripMenuItem item = new ToolStripMenuItem( Convert.ToString( Properties.Items[ i ], CultureInfo.CurrentCulture ) );
            item.Checked = i == m_SelectedIndex;
            item.Tag = i;
            item.Click += PopupItem_Click;
            m_Popup.Items.Add( item );
         }
         m_Popup.Show( this, new Point( 0, Height ) );
      }

      private void PopupItem_Click( object sender, EventArgs e )
      {
         SelectedIndex = (int)( (ToolStripItem)sender ).Tag;
      }

      private void Popup_Closed( object sender, ToolStripDropDownClosedEventArgs e )
      {
         if ( Closed != null )
         {
            Closed( this, new ClosedEventArgs() );
         }
      }

      protected override void Dispose( bool disposing )
      {
         if ( disposing && m_Popup != null )
         {
            m_Popup.Dispose();
            m_Popup = null;
         }
         base.Dispose( disposing );
      }
   }

   /// <summary>
   /// The grid's embedded navigator; the stand-in shows none (the designer only names it).
   /// </summary>
   public class ControlNavigator
   {
      public string Name { get; set; }
   }
}

namespace DevExpress.XtraEditors.Controls
{
   public enum BorderStyles
   {
      NoBorder,
      HotFlat
   }

   public enum ButtonPredefines
   {
      Combo,
      Glyph
   }

   public enum TextEditStyles
   {
      DisableTextEditor,
      HideTextEditor
   }

   public enum FilterButtonShowMode
   {
      Button
   }

   /// <summary>
   /// A button of a ButtonEdit or ComboBoxEdit. Width 0 or less means automatic. The stand-in
   /// does not use enabled, visible, isLeft, imageAlignment, image, shortcut or toolTip: every
   /// button in the project is enabled, visible, on the right and without an image.
   /// </summary>
   public class EditorButton
   {
      private string m_Caption;

      public EditorButton( ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
         HorzAlignment imageAlignment, Image image, KeyShortcut shortcut, AppearanceObject appearance )
         : this( kind, caption, width, enabled, visible, isLeft, imageAlignment, image, shortcut, appearance, string.Empty, null )
      {
      }

      public EditorButton( ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
         HorzAlignment imageAlignment, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag )
      {
         Kind = kind;
         m_Caption = caption;
         Width = width;
         Appearance = appearance;
         Tag = tag;
      }

      internal EditorButtonCollection Collection { get; set; }

      public ButtonPredefines Kind { get; private set; }
      public int Width { get; private set; }
      public AppearanceObject Appearance { get; private set; }
      public object Tag { get; set; }

      public string Caption
      {
         get { return m_Caption; }
         set
         {
            m_Caption = value;
            if ( Collection != null )
            {
               Collection.OnButtonChanged();
            }
         }
      }
   }

   public class EditorButtonCollection : Collection<EditorButton>
   {
      private RepositoryItem m_Owner;

      internal EditorButtonCollection( RepositoryItem owner )
      {
         m_Owner = owner;
      }

      public void AddRange( EditorButton[] buttons )
      {
         foreach ( EditorButton button in buttons )
         {
            Add( button );
         }
      }

      protected override void InsertItem( int index, EditorButton item )
      {
         item.Collection = this;
         base.InsertItem( index, item );
         OnButtonChanged();
      }

      internal void OnButtonChanged()
      {
         if ( m_Owner.OwnerEdit != null )
         {
            m_Owner.OwnerEdit.Invalidate();
         }
      }
   }

   public class ComboBoxItemCollection : Collection<object>
   {
      private RepositoryItem m_Owner;

      internal ComboBoxItemCollection( RepositoryItem owner )
      {
         m_Owner = owner;
      }

      protected override void ClearItems()
      {
         base.ClearItems();
         ComboBoxEdit edit = m_Owner.OwnerEdit as ComboBoxEdit;
         if ( edit != null )
         {
            edit.OnItemsCleared();
         }
      }
   }

   public delegate void ButtonPressedEventHandler( object sender, ButtonPressedEventArgs e );

   public class ButtonPressedEventArgs : EventArgs
   {
      public ButtonPressedEventArgs( EditorButton button )
      {
         Button = button;
      }

      public EditorButton Button { get; private set; }
   }

   public delegate void ClosedEventHandler( object sender, ClosedEventArgs e );

   public class ClosedEventArgs : EventArgs
   {
   }
}

namespace DevExpress.XtraEditors.Repository
{
   /// <summary>
   /// The settings of an editor, also used as a grid column's ColumnEdit: it then turns the
   /// column's cell values into their display text.
   /// </summary>
   public class RepositoryItem
   {
      internal Control OwnerEdit { get; set; }

      internal virtual string GetDisplayText( FormatInfo format, object value )
      {
         return format.Format( value );
      }
   }

   public class RepositoryItemButtonEdit : RepositoryItem, ISupportInitialize
   {
      private AppearanceObject m_Appearance = new AppearanceObject();
      private EditorButtonCollection m_Buttons;
      private UserLookAndFeel m_LookAndFeel = new UserLookAndFeel();

      public RepositoryItemButtonEdit()
      {
         m_Buttons = new EditorButtonCollection( this );
      }

      public AppearanceObject Appearance
      {
         get { return m_Appearance; }
      }

      public EditorButtonCollection Buttons
      {
         get { return m_Buttons; }
      }

      public UserLookAndFeel LookAndFeel
      {
         get { return m_LookAndFeel; }
      }

      /// <summary>
      /// BorderStyle, ButtonsStyle and LookAndFeel are only stored here, and painting never reads
      /// them. In DevExpress they decide how the editor's border and buttons are drawn.
      /// </summary>
      public BorderStyles BorderStyle { get; set; }
      public BorderStyles ButtonsStyle { get; set; }
      public TextEditStyles TextEditStyle { get; set; }

      // The designers bracket their settings with BeginInit/EndInit; nothing is deferred here.
      public void BeginInit()
      {
      }

      public void EndInit()
      {
      }
   }

   public class RepositoryItemComboBox : RepositoryItemButtonEdit
   {
      private AppearanceObject m_AppearanceDropDown = new AppearanceObject();
      private AppearanceObject m_AppearanceFocused = new AppearanceObject();
      private ComboBoxItemCollection m_Items;

      public RepositoryItemComboBox()
      {
         m_Items = new ComboBoxItemCollection( this );
      }

      public ComboBoxItemCollection Items
      {
         get { return m_Items; }
      }

      /// <summary>
      /// AppearanceDropDown and AppearanceFocused are never applied in this stub. The drop-down
      /// menu and the focused editor paint like the plain editor. DevExpress uses them for the
      /// drop-down list and for the editor while it has focus.
      /// </summary>
      public AppearanceObject AppearanceDropDown
      {
         get { return m_AppearanceDropDown; }
      }

      public AppearanceObject AppearanceFocused
      {
         get { return m_AppearanceFocused; }
      }

      /// <summary>
      /// AllowNullInput, CloseUpKey and DropDownRows are only stored in this stub. ShowPopup lists
      /// every item whatever DropDownRows holds, whereas DevExpress shows at most that many rows
      /// before scrolling.
      /// </summary>
      public DefaultBoolean AllowNullInput { get; set; }
      public KeyShortcut CloseUpKey { get; set; }
      public int DropDownRows { get; set; }

      public event EventHandler SelectedValueChanged;

      internal void RaiseSelectedValueChanged( object sender )
      {
         if ( SelectedValueChanged != null )
         {
            SelectedValueChanged( sender, EventArgs.Empty );
         }
      }
   }

   /// <summary>
   /// A lookup of display texts: a cell value is shown as the DisplayMember of the DataSource
   /// item whose ValueMember equals it (compared as values, or else as text). A value with no
   /// item shows empty.
   /// </summary>
   public class RepositoryItemLookUpEdit : RepositoryItem
   {
      public string DisplayMember { get; set; }
      public string ValueMember { get; set; }
      public object DataSource { get; set; }

      internal override string GetDisplayText( FormatInfo format, object value )
      {
         IList list = ListBindingHelper.GetList( DataSource ) as IList;
         if ( list != null )
         {
            string valueText = Convert.ToString( value, CultureInfo.InvariantCulture );
            foreach ( object item in list )
            {
               PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( item );
               object itemValue = properties[ ValueMember ].GetValue( item );
               if ( object.Equals( itemValue, value )
                  || Convert.ToString( itemValue, CultureInfo.InvariantCulture ) == valueText )
               {
                  return Convert.ToString( properties[ DisplayMember ].GetValue( item ), CultureInfo.CurrentCulture );
               }
            }
         }
         return string.Empty;
      }
   }
}

/*
 * Builds a Windows Forms window in code: an optional main menu, plus helpers that each create a
 * control, set its position and size, add it to the form's Controls and return its index there.
 * The grid helpers also set up columns and header text, and out parameters hand each new control
 * back to the caller.
 */
using System;
using System.Windows.Forms;

namespace CEdit
{
	public class CEditWindow
		: Form
	{
		public MainMenu MMenu = null;
		/// <summary>
		/// With ismenu true, MMenu is created and shown as the window's menu; AddMenuItems puts
		/// items into it.
		/// </summary>
		public CEditWindow( bool ismenu )
		{
			if( ismenu )
			{
				MMenu = new MainMenu();
				this.Menu = MMenu;
			}
		}

		/// <summary>
		/// MMenu is null unless the window was built with ismenu true, so the call fails then;
		/// setposi is the position at which the item is inserted.
		/// </summary>
		public void AddMenuItems( int setposi, MenuItem item )
		{
			MMenu.MenuItems.Add( setposi, item );
		}
		//外部グリッドビューを作ります
		//CEditWindowで管理してほしいのでCEditWindowに作ってるよ
		//ここに書いておけばgive削除しなくていいよ
		public int AddGridView(out DataGridView gridview , int left , int top , int width, int height, int numcolumn , string[] headertext)
		{
			// headertext needs at least numcolumn entries. The returned Controls.Count-1 is the
			// grid's index only until another control is added or removed.
			gridview = new DataGridView();
			gridview.AutoGenerateColumns = false;
			gridview.Width = width;
			gridview.Height = height;
			gridview.Top = top;
			gridview.Left = left;
			gridview.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			gridview.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			
			this.Controls.Add( gridview );
			DataGridViewRow row = new DataGridViewRow();
			row.CreateCells(gridview);
			// The column count is set through DataGridView_Original.ChangeColumns, whereas
			// AddGridView_Original sets ColumnCount directly.
			DataGridView_Original.ChangeColumns( gridview, g => g.ColumnCount = numcolumn );
			for( int i = 0; i< gridview.ColumnCount; i++ )
				gridview.Columns[ i ].HeaderText = headertext[i];

			return Controls.Count-1;
		}

		/// <summary>
		/// Appends a combo box column and sets it to items[0] in every row but the last, so items
		/// needs at least one entry whenever there are two or more rows.
		/// </summary>
		public void AddComboBoxToDataGridView(ref DataGridView grid, string[] items, string headertext)
		{
			DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();

			for (int i = 0; i < items.Length; i++)
				combo.Items.Add(items[i]);
			DataGridView_Original.ChangeColumns(grid, g => g.Columns.Add(combo));
			grid.Columns[grid.ColumnCount - 1].HeaderText = headertext;
			for( int i = 0; i< grid.RowCount-1; i++ )
				grid[grid.ColumnCount - 1, i].Value = items[0];
			
		}

		/// <summary>
		/// The same layout as AddGridView, applied to the grid held in GridView; the list box and
		/// text box go to the DataGridView_Original constructor.
		/// </summary>
		public int AddGridView_Original( out DataGridView_Original gridview , int left , int top , int width, int height, int numcolumn , string[] headertext,
			  ListBox pagenamelistbox, TextBox pagenametextbox)
		{
			gridview = new DataGridView_Original( pagenamelistbox, pagenametextbox );
			gridview.GridView.AutoGenerateColumns = false;
			gridview.GridView.Width = width;
			gridview.GridView.Height = height;
			gridview.GridView.Top = top;
			gridview.GridView.Left = left;
			gridview.GridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			gridview.GridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			
			this.Controls.Add( gridview.GridView );
			DataGridViewRow row = new DataGridViewRow();
			row.CreateCells(gridview.GridView);
			gridview.GridView.ColumnCount = numcolumn;
			for( int i = 0; i< gridview.GridView.ColumnCount; i++ )
				gridview.GridView.Columns[ i ].HeaderText = headertext[i];

			return Controls.Count-1;
		}

		public void AddTextBoxToDataGridView(ref DataGridView grid, string headertext)
		{
			DataGridViewTextBoxColumn text = new DataGridViewTextBoxColumn();
			DataGridView_Original.ChangeColumns(grid, g => g.Columns.Add(text));
			grid.Columns[grid.ColumnCount - 1].HeaderText = headertext;
		}

		
		/// <summary>
		/// The click handler is optional here, whereas AddButton needs a non-null handler because
		/// it reads handler.Invoke.
		/// </summary>
		public int AddListBox( out ListBox listbox , int left , int top, int width , int height, EventHandler clickhandler)
		{
			listbox = new ListBox();
			listbox.Left = left;
			listbox.Top = top;
			listbox.Width = width;
			listbox.Height = height;
			if( clickhandler != null )listbox.Click += clickhandler.Invoke;
			this.Controls.Add( listbox );
			return Controls.Count-1;
		}
		//追加したやつ
		public int AddComboBox( out ComboBox combobox , int left , int top, int width , int height)
		{
			combobox = new ComboBox();
			combobox.Left = left;
			combobox.Top = top;
			combobox.Width = width;
			combobox.Height = height;
			// DropDownList lets the user choose only from the listed items, not type free text.
			combobox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.Controls.Add( combobox );
			return Controls.Count-1;
		}

		public int AddButton( out Button button , int left , int top, int width , int height, EventHandler handler, string text)
		{
			button = new Button();
			button.Width = width;
			button.Height = height;
			button.Left = left;
			button.Top = top;
			button.Text = text;
			button.Click += handler.Invoke;
			this.Controls.Add( button );
			return Controls.Count-1;
		}

		public int AddTextBox( out TextBox textbox , int left , int top, int width , int height, bool ismultiline)
		{
			textbox = new TextBox();
			textbox.Width = width;
			textbox.Height = height;
			textbox.Left = left;
			textbox.Top = top;
			textbox.Multiline = ismultiline;
			this.Controls.Add( textbox );
			return Controls.Count-1;
		}

		/// <summary>
		/// The label is not handed back; the overload below returns it through an out parameter.
		/// </summary>
		public int AddLabel( int left , int top, int width , int height , string text )
		{
			Label label = new Label();
			label.Width = width;
			label.Height = height;
			label.Left = left;
			label.Top = top;
			label.Text = text;
			this.Controls.Add( label );
			return Controls.Count-1;
		}

		public int AddLabel(out Label label, int left, int top, int width, int height, string text)
		{
			label = new Label();
			label.Width = width;
			label.Height = height;
			label.Left = left;
			label.Top = top;
			label.Text = text;
			this.Controls.Add(label);
			return Controls.Count - 1;
		}
	}
}

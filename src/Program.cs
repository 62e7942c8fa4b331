/*
 * Builds the editor's main window and runs it. CreateWindow places a page list, a page-name box,
 * the paged grid, a column of buttons and a File menu, and each handler is a lambda that calls
 * into the grid. The grid is also handed back through out, so callers can drive it directly.
 */
using System;
using System.Windows.Forms;

namespace CEdit
{
	/// <summary>
	/// エディタを起動するよ
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			DataGridView_Original grid;
			Application.Run( CreateWindow( out grid ) );
		}

		/// <summary>
		/// ページの一覧、ページ名、グリッド、ボタンとファイルメニューを並べたウインドウを作る
		/// </summary>
		public static CEditWindow CreateWindow( out DataGridView_Original gridview )
		{
			CEditWindow window = new CEditWindow( true );
			window.Text = "CEdit";
			window.ClientSize = new System.Drawing.Size( 900, 560 );

			// grid and pagelist start as null because the list-box lambda captures both before
			// they are assigned, and C# rejects capturing an unassigned local; the closure sees
			// the later assignment.
			DataGridView_Original grid = null;
			ListBox pagelist = null;
			TextBox pagename;
			// Selecting a page switches the grid to it, then UpdateData(false) copies that page's
			// stored data into the view.
			window.AddListBox( out pagelist, 10, 10, 150, 300, ( s, e ) => { grid.ChangePage( pagelist.SelectedIndex ); grid.UpdateData( false ); } );
			window.AddTextBox( out pagename, 10, 320, 150, 20, false );
			// The list and name box go to the grid, which keeps them in step as pages are added or
			// renamed.
			window.AddGridView_Original( out grid, 170, 10, 600, 540, 2, new string[] { "", "" }, pagelist, pagename );

			Button button;
			// Each button sits 35 pixels below the last (30 high plus a 5 pixel gap): 10, 45, 80
			// and so on.
			int top = 10;
			window.AddButton( out button, 780, top, 110, 30, ( s, e ) => grid.AddNewPage( "NoName" ), "ページ追加" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => { grid.ChangeName( grid.CurrentPageNum, pagename.Text ); grid.UpdateData( true ); }, "ページ名変更" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.AddRow(), "行追加" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.AddColumn(), "列追加" );
			// As the tests show, InsertEmptyColumn inserts a record row and InsertEmptyRow a field
			// column, and below, ColumnMove moves records while RowMove moves fields.
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.InsertEmptyColumn(), "行挿入" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.InsertEmptyRow(), "列挿入" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.DeleteRow( grid.GridView.CurrentCell.RowIndex ), "行削除" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.ColumnMove( true ), "上へ移動" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.ColumnMove( false ), "下へ移動" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.RowMove( false ), "左へ移動" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.RowMove( true ), "右へ移動" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.SetMainum(), "主要行に設定" );
			window.AddButton( out button, 780, top += 35, 110, 30, ( s, e ) => grid.ChangeDisplayMode(), "リンク/値表示" );

			MenuItem file = new MenuItem( "ファイル" );
			file.MenuItems.Add( "開く", ( s, e ) => grid.LoadFunc() );
			file.MenuItems.Add( "保存", ( s, e ) => grid.SaveFunc() );
			window.AddMenuItems( 0, file );

			gridview = grid;
			return window;
		}
	}
}

/*
 * Tests the window Program.CreateWindow builds and the plain grid helpers of CEditWindow. It
 * checks the controls, buttons and menu, the starting NoName page, and columns added to a grid
 * that already has rows.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms is not thread-safe, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace CEdit.Tests
{
	public class WindowTests
	{
		[Fact]
		public void StartBuildsWindowWithTemplatePage()
		{
			DataGridView_Original grid;
			CEditWindow window = Program.CreateWindow( out grid );

			Assert.Contains( grid.GridView, window.Controls.Cast<Control>() );
			Assert.Contains( grid.PageListBox, window.Controls.Cast<Control>() );
			Assert.Contains( grid.PageNameTextBox, window.Controls.Cast<Control>() );
			// CreateWindow adds thirteen buttons.
			Assert.Equal( 13, window.Controls.OfType<Button>().Count() );
			Assert.Same( window.MMenu, window.Menu );
			MenuItem file = window.MMenu.MenuItems[0];
			Assert.Equal( "ファイル", file.Text );
			Assert.Equal( new[] { "開く", "保存" }, file.MenuItems.Cast<MenuItem>().Select( m => m.Text ) );

			Assert.Equal( new[] { "NoName" }, grid.PageListBox.Items.Cast<string>() );
			Assert.Equal( "NoName", grid.PageNameTextBox.Text );
			Assert.Equal( "タイトル", grid.GridView[0, 0].Value );
			Assert.Equal( "リンクページ", grid.GridView[0, 1].Value );
			Assert.Equal( "リンク列", grid.GridView[0, 2].Value );
			// A fresh page has -1 in its link page and link column cells.
			Assert.Equal( "-1", grid.GridView[1, 1].Value );
			Assert.Equal( "-1", grid.GridView[1, 2].Value );
		}

		[Fact]
		public void PlainGridHelpersAddColumnsToGridWithRows()
		{
			CEditWindow window = new CEditWindow( false );
			DataGridView grid;
			window.AddGridView( out grid, 0, 0, 300, 200, 2, new[] { "名前", "値" } );
			Assert.Equal( new[] { "名前", "値" }, grid.Columns.Cast<DataGridViewColumn>().Select( c => c.HeaderText ) );
			grid.Rows.Add( "a", "1" );
			grid.Rows.Add( "b", "2" );

			window.AddComboBoxToDataGridView( ref grid, new[] { "はい", "いいえ" }, "選択" );
			Assert.Equal( 3, grid.ColumnCount );
			Assert.Equal( "選択", grid.Columns[2].HeaderText );
			// The combo column fills the existing rows with its first item.
			Assert.Equal( new object[] { "はい", "はい" }, new[] { grid[2, 0].Value, grid[2, 1].Value } );
			// Row 2 is the grid's new-row line, which gets no value.
			Assert.Null( grid[2, 2].Value );

			window.AddTextBoxToDataGridView( ref grid, "メモ" );
			Assert.Equal( "メモ", grid.Columns[3].HeaderText );
			// Adding a text column adds no rows.
			Assert.Equal( 3, grid.RowCount );
			grid[3, 1].Value = "text";
			Assert.Equal( "text", grid[3, 1].Value );
		}
	}
}

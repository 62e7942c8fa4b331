/*
 * Keeps a list of pages, each a string table indexed [column, row], and shows one page at a time
 * in a DataGridView alongside a page list box and a page name box. Column 0 holds labels. In every
 * other column, rows 1 and 2 name a linked page and a linked column, and the cells from row 3 on
 * hold row numbers in that linked column; value view shows the linked cells instead of the
 * numbers. SetDataFromGridView copies grid to Data, SetDataToGridView copies Data to grid, and
 * UpdateData does both in that order. Most edit methods read the grid back, change Data and
 * redraw; row inserts, row deletions and moves also renumber links on every page. Save and Load
 * write and read all pages as Shift_JIS text with one cell per line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace CEdit
{
    public class DataGridView_Original
    {
        /// <summary>
        /// 管理するDataGridです!!
        /// </summary>
        public DataGridView GridView = null;

        /// <summary>
        /// （ＯＲＧ）ページ選択のためのリストボックスです
        /// </summary>
        public ListBox PageListBox = null;

        /// <summary>
        /// （ＯＲＧ）現在のページの名前を入力するためのトックスボックスです
        /// </summary>
        public TextBox PageNameTextBox = null;

        /// <summary>
        /// データファイルのデータリストです 
        /// </summary>
        public List<GridDataList> Data = null;

        /// <summary>
        /// DataGridViewの名前です
        /// </summary>
        public string GridViewName = "";

        /// <summary>
        /// かいしょう１だよ
        /// </summary>
        public int NumRow = 1;

        /// <summary>
        /// 今開いているページです
        /// </summary>
        public int CurrentPageNum = 0;

        /// <summary>
        /// 設定ファイルを保存するためのストリームライターです
        /// </summary>
        private StreamWriter SW = null;

        /// <summary>
        /// 設定ファイルを読むためのストリームリーダーです
        /// </summary>
        private StreamReader SR = null;

        /// <summary>
        /// True for link view, where the grid shows and edits the stored strings; false for value
        /// view, where SetDataToGridView shows each numeric data cell's linked value and
        /// SetDataFromGridView reads nothing back.
        /// </summary>
        public bool IsLinkMode = true;

        /// <summary>
        /// 初期化するぜ！！
        /// </summary>
        public DataGridView_Original(ListBox pagelistbox , TextBox pagenametextbox)
        {
            /// リストボックスを決定するっよ！！
            PageListBox = pagelistbox;
            PageNameTextBox = pagenametextbox;

            /// データへ追加するよ！
            Data = new List<GridDataList>();
            // The starting page is created [2,2], and InitDataPage(0) below replaces its table
            // with the 2-column, 4-row default.
            Data.Add(new GridDataList("NoName", 2));

            /// データビューの設定を行うぜ！
            GridView = new DataGridView();
            // Wrapping together with AllCells row sizing lets cells that hold line breaks show at
            // full height; SavePage and LoadPage carry those breaks through the file.
            GridView.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            GridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // The handler ignores which cell changed and rechecks the whole grid, so one edit
            // restores all labels and link numbers.
            GridView.CellValidated += new DataGridViewCellEventHandler(F_GridView_CellValidated);
            // Mono commits an edit after CellValidated, so the edited cell is checked again once it
            // ends.
            GridView.CellEndEdit += new DataGridViewCellEventHandler(F_GridView_CellValidated);

            /// ページを初期化するぜ！
            InitDataPage(0);
            // The list box and text box must be assigned before this call, since UpdateData
            // refills them; with false it only draws page 0 and lists the pages.
            UpdateData(false);
        }

        /// <summary>
        /// Mono throws when a column is added to an AllCells-sized grid with its new-row
        /// placeholder, so the placeholder is put away while the columns change.
        /// </summary>
        public static void ChangeColumns(DataGridView grid, Action<DataGridView> change)
        {
            // The previous setting is kept and put back after change returns, so a grid that had
            // the placeholder off stays that way.
            bool addrows = grid.AllowUserToAddRows;
            grid.AllowUserToAddRows = false;
            change(grid);
            grid.AllowUserToAddRows = addrows;
        }

        /// <summary>
        /// 表示モードの変更を行う
        /// </summary>
        /// <returns></returns>
        public bool ChangeDisplayMode()
        {
            // Link view edits are read back before the switch, and either way the page is redrawn
            // from Data, so nothing shown in value view is stored.
            if (IsLinkMode == true)
            {
                // The read-back has to happen while IsLinkMode is still true, because
                // SetDataFromGridView does nothing in value view.
                Data[CurrentPageNum].SetDataFromGridView( this );
                IsLinkMode = false;
            }
            else
                IsLinkMode = true;
            // Runs after the flag flips, so SetDataToGridView draws in the new mode; the method
            // returns true when link view is now on.
            Data[CurrentPageNum].SetDataToGridView( this );
            return IsLinkMode;
        }

        /// <summary>
        /// グリッドに入力されていたら
        /// 数値に変換できない文字列が入っていたら無効値化します！
        /// 見出しは固定！
        /// 上に行を追加したらマスも全部ずれるよね？それの修正だぜ！
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void F_GridView_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Nothing is read from sender or e, so other methods call this with nulls after
            // changing the grid's shape.
            for (int y = 0; y < this.GridView.RowCount; y++)
            {
                for (int x = 0; x < this.GridView.ColumnCount; x++)
                {
                    if (x == 0)
                    {
                        switch (y)
                        {
                            case 0:
                                // Column 0 is rewritten on every pass: the first three rows get
                                // the heading labels and each later row gets its own index, so
                                // shifted or added rows are renumbered.
                                this.GridView[x, y].Value = "タイトル";
                                break;
                            case 1:
                                this.GridView[x, y].Value = "リンクページ";
                                break;
                            case 2:
                                this.GridView[x, y].Value = "リンク列";
                                break;

                            default:
                                this.GridView[x, y].Value = y.ToString();
                                break;
                        }
                        continue;
                    }


                    // Rows 1 and 2 hold the link page number and the link column number. Any text
                    // that does not parse as a whole number becomes "-1", which means no link.
                    if ((y == 1) || (y == 2))
                    {
                        /// 値をintに変換できたら何もしない
                        /// できなかったら -1 代入する。
                        int iTemp;
                        // A null cell, such as one in a newly added row or column, also fails to
                        // parse and becomes "-1"; a value like "3" is kept.
                        if (int.TryParse((string)this.GridView[x, y].Value, out iTemp) == false)
                        {
                            this.GridView[x, y].Value = "-1";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ページの初期化を行う！
        /// </summary>
        public void InitDataPage(int pagenum)
        {
            /// ２次元配列を初期化し作成する。
            this.Data[pagenum].Data.Initialize();
            // The new table is [column, row], 2 columns by 4 rows: column 0 holds the labels and
            // column 1 is an empty, unlinked record.
            this.Data[pagenum].Data = new string[2, 4];

            this.Data[pagenum].Data[0, 0] = "タイトル";
            this.Data[pagenum].Data[0, 1] = "リンクページ";
            this.Data[pagenum].Data[0, 2] = "リンク列";
            // Row 3 is the first data row, so its label is its own index, which matches what
            // F_GridView_CellValidated writes.
            this.Data[pagenum].Data[0, 3] = "3";

            this.Data[pagenum].Data[1, 0] = "";
            // Both link cells start at "-1", so value view shows this column's cells as stored.
            this.Data[pagenum].Data[1, 1] = "-1";
            this.Data[pagenum].Data[1, 2] = "-1";
            this.Data[pagenum].Data[1, 3] = "";
        }
        public string GetLinkData(int pagenum , int rownum , int columnnum)
        {//指定したデータを引き抜く
            // The first index selects the column and the second the row, the order that all page
            // tables use.
            return Data[pagenum].Data[rownum, columnnum];
        }
        /// <summary>
        /// データファイルを現在のグリッドによって上書きする
        /// </summary>
        public void UpdateData(bool datareload)
        {
            /// もしカレントページが-1ならページ数は0となる
            if (this.CurrentPageNum == -1) this.CurrentPageNum = 0;
            // With true, grid edits are stored into the current page before it is redrawn from
            // Data, so the redraw does not drop them; in value view the read-back is skipped.
            if (datareload == true) this.Data[this.CurrentPageNum].SetDataFromGridView(this);
            this.Data[this.CurrentPageNum].SetDataToGridView(this);

            // The list is rebuilt from all page names, so renames made with ChangeName appear
            // here.
            PageListBox.Items.Clear();
            for (int i = 0; i < Data.Count; i++)
            {
                PageListBox.Items.Add(Data[i].DataListName);
            }
            // CurrentPageNum must be a valid page index at this point, or SelectedIndex and Items
            // throw.
            PageListBox.SelectedIndex = this.CurrentPageNum;
            PageNameTextBox.Text = (string)PageListBox.Items[this.CurrentPageNum];
        }

        /// <summary>
        /// ページの名前をゲットする
        /// </summary>
        public string GetPageName(int pagenum)
        {
            return Data[pagenum].DataListName;
        }

        /// <summary>
        /// カーソルの位置に新しいデータを挿入する。
        /// </summary>
        public void InsertEmptyColumn()
        {
            // Value view never reads the grid back, so the new record would be lost while the
            // links below still moved down.
            if (IsLinkMode == false) return;

            /// カーソル外のデータを挿入する場所にデータを移動する
            int insertpoint = GridView.CurrentCell.RowIndex;

            /// データのバックアップを取る
            string[,] backdata = new string[GridView.ColumnCount, GridView.RowCount];
            // num counts source rows in backdata and moves on only for rows that are not the
            // insertion point, which opens a one-row gap.
            int num = 0;
            for (int y = 0; y < GridView.RowCount; y++)
            {
                for (int x = 0; x < GridView.ColumnCount; x++)
                {
                    // The copy is taken before RowCount grows, so the shift below reads old values
                    // rather than partly moved ones.
                    backdata[x, y] = (string)this.GridView[x, y].Value;
                }
            }

            /// 行を新しく作る
            GridView.RowCount += 1;

            /// 挿入したマスより下のデータをずらして挿入する
            for (int y = 0; y < GridView.RowCount; y++)
            {
                if (y != insertpoint)
                {
                    for (int x = 0; x < GridView.ColumnCount; x++)
                    {
                        // For 6 rows with the cursor on row 4, rows 0–3 copy to 0–3, row 4 is
                        // blanked, and old rows 4 and 5 land on 5 and 6.
                        GridView[x, y].Value = backdata[x, num];
                    }
                    num++;
                }
                else
                {
                    /// データの挿入のためのスキップ変数
                    for (int x = 0; x < GridView.ColumnCount; x++)
                    {
                        // The blank row gets "" in every column, and the validation pass then
                        // relabels column 0.
                        GridView[x, y].Value = "";
                       
                    }
                }
            }
            /// 修復！
            F_GridView_CellValidated( null, null);
            // Uses the grid's row index, which equals the page row index because pages are stored
            // [column, row]. The page is read back first and redrawn after, so links within this
            // page follow too.
            UpdateData(true);
            // Bumps every link at or past insertpoint that targets this page, including links in
            // this page's own columns, before the corrected table is drawn.
            RepairInsertColumnLink(this.CurrentPageNum, insertpoint);
            UpdateData(false);
        }
        /// <summary>
        /// 行挿入による変更を修復するぜ！
        /// </summary>
        /// <param name="pagenum"></param>
        /// <param name="gyounum"></param>
        public void RepairInsertColumnLink(int pagenum, int gyounum)
        {
            // Scans every page, including the current one. Each column whose link page (row 1) is
            // this page gets its numeric cells from row 3 on moved up by one at or above the
            // inserted row.
            int idlen = this.Data.Count;
            // Link settings are read from Data, so the caller must store the grid first, as
            // InsertEmptyColumn does.
            for (int id = 0; id < idlen; id++)
            {
                // Dimension 0 counts columns; column 0 holds labels and is skipped.
                int gyolen = Data[id].Data.GetLength(0);
                for (int gyo = 0; gyo < gyolen; gyo++)
                {
                    /// 見出し行だったら飛ばす
                    if (gyo == 0) continue;


                    /// ページがリンクされていなかったら入力しない
                    if (int.Parse(this.Data[id].Data[gyo, 1]) != pagenum) continue;

                    int yokolen = Data[id].Data.GetLength(1);
                    // For an insertion at row 5, a stored 5 becomes 6 and 7 becomes 8 while 4
                    // stays. A "-1" never shifts, because InsertEmptyColumn passes a grid row
                    // index, which is never negative. Blank or text cells fail TryParse and stay
                    // as they are.
                    for (int yoko = 3; yoko < yokolen; yoko++)
                    {
                        int iTemp;
                        if (int.TryParse(Data[id].Data[gyo, yoko], out iTemp) == true)
                        {
                            /// リンクされている行番号が挿入行以上だったら入力する
                            int linkgyo = int.Parse(Data[id].Data[gyo, yoko]);
                            if (linkgyo >= gyounum)
                                Data[id].Data[gyo, yoko] = (linkgyo + 1).ToString();

                        }
                    }
                }
            }

        }

        /// <summary>
        /// カーソルがある列の後ろにデータを挿入する
        /// </summary>
        public void InsertEmptyRow()
        {
            /// カーソル外のデータを挿入する場所にデータを移動する
            int insertpoint = GridView.CurrentCell.ColumnIndex;

            /// データのバックアップを取る
            string[,] backdata = new string[GridView.ColumnCount, GridView.RowCount];
            // Same copy, grow and blank steps as InsertEmptyColumn, but across columns: the new
            // empty column appears at the cursor and later columns move right. Only the grid
            // changes; Data picks the column up on the next read-back, such as UpdateData(true) or
            // ChangePage.
            for (int y = 0; y < GridView.RowCount; y++)
            {
                for (int x = 0; x < GridView.ColumnCount; x++)
                {
                    backdata[x, y] = (string)this.GridView[x, y].Value;
                }
            }

            /// 行を新しく作る
            ChangeColumns(GridView, g => g.ColumnCount += 1);

            /// 挿入したマスより下のデータをずらして挿入する
            for (int y = 0; y < GridView.RowCount; y++)
            {
                // num restarts on each row because every row gets one blank slot, at insertpoint.
                // For 3 columns with the cursor on column 1, column 0 stays, column 1 is blanked,
                // and old columns 1 and 2 move to 2 and 3.
                int num = 0;
                for (int x = 0; x < GridView.ColumnCount; x++)
                {
                    if (insertpoint != x)
                    {
                        GridView[x, y].Value = backdata[num, y];
                        num++;
                    }
                    else
                    {
                        /// データの挿入のためのスキップ変数
                        GridView[x, y].Value = "";
                    }
                }
            }
            /// 修復！
            F_GridView_CellValidated( null, null);
        }

        /// <summary>
        /// 指定した行を削除する
        /// </summary>
        public void DeleteRow(int rownum)
        {
            // Grid edits are stored first so the table cut below is current.
            UpdateData(true);
            // This is a reference to the page's table; the shortened copy replaces it at the end.
            string[,] page = Data[this.CurrentPageNum].Data;
            /// 見出しと新規行は消さない
            if (rownum < 3 || rownum >= page.GetLength(1) - 1) return;

            /// 消した行より下のデータを一つ上にずらす
            string[,] newpage = new string[page.GetLength(0), page.GetLength(1) - 1];
            for (int x = 0; x < newpage.GetLength(0); x++)
            {
                for (int y = 0; y < newpage.GetLength(1); y++)
                {
                    // Rows below the removed one are read one index further down, with every
                    // column moving together. For 7 rows and rownum 4, rows 0–3 copy straight and
                    // new rows 4 and 5 take old rows 5 and 6, leaving 6 rows.
                    newpage[x, y] = page[x, (y < rownum) ? y : y + 1];
                }
            }
            /// 行番号を振りなおす
            for (int y = rownum; y < newpage.GetLength(1) - 1; y++) newpage[0, y] = y.ToString();
            // The new table goes into Data before links are repaired and drawn, since both steps
            // work from Data.
            Data[this.CurrentPageNum].Data = newpage;

            /// リンクの修復を行う
            RepairDeleteColumnLink(this.CurrentPageNum, rownum);
            // Redraws the page so the grid loses the row and shows the repaired numbers.
            UpdateData(false);
        }

        /// <summary>
        /// 行削除による変更を修復するぜ！ 消した行へのリンクは -1 になる
        /// </summary>
        public void RepairDeleteColumnLink(int pagenum, int gyounum)
        {
            // Walks every page, including the current one, but only columns whose link page (row
            // 1) is pagenum.
            int idlen = this.Data.Count;
            for (int id = 0; id < idlen; id++)
            {
                int gyolen = Data[id].Data.GetLength(0);
                // Starts at column 1, which skips the label column.
                for (int gyo = 1; gyo < gyolen; gyo++)
                {
                    /// ページがリンクされていなかったら入力しない
                    if (int.Parse(this.Data[id].Data[gyo, 1]) != pagenum) continue;

                    int yokolen = Data[id].Data.GetLength(1);
                    for (int yoko = 3; yoko < yokolen; yoko++)
                    {
                        int iTemp;
                        if (int.TryParse(Data[id].Data[gyo, yoko], out iTemp) == true)
                        {
                            int linkgyo = int.Parse(Data[id].Data[gyo, yoko]);
                            // After deleting row 4, a stored 4 becomes "-1" (no link), 6 becomes
                            // 5, and 3 is unchanged; non-numeric cells are left alone.
                            if (linkgyo == gyounum) Data[id].Data[gyo, yoko] = "-1";
                            else if (linkgyo > gyounum) Data[id].Data[gyo, yoko] = (linkgyo - 1).ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// コラムを移動させる
        /// </summary>
        public void ColumnMove( bool isup )
        {
            // The grid is stored first; the swap below works on Data, which is then redrawn.
            UpdateData(true);
            int pagenum = this.CurrentPageNum;
            int yokonum = GridView.CurrentCell.ColumnIndex;
            int gyounum = GridView.CurrentCell.RowIndex;


            int tempstart = 0;
            int temp = 0;
            /// リミッター設定部！
            if (gyounum < 3) return;
            // Data rows start at 3, so row 3 cannot move up into the heading rows.
            if (gyounum == 3 && isup == true ) return;
            // Moving down stops two rows from the end: with 8 rows, rows 6 and 7 cannot move down.
            if (gyounum >= GridView.RowCount - 2 && isup == false ) return;

            /// データ保存部
            string[] nTempColumn = new string[GridView.ColumnCount];
            // Saves the cursor row's cell from every column before the swap overwrites them.
            for (int tate = 0; tate < GridView.ColumnCount; tate++)
            {
                nTempColumn[tate] = Data[pagenum].Data[tate, gyounum];
            }


            /// データ作成部
            tempstart = gyounum;

            // temp is the neighbour row to trade places with: the row above when moving up, the
            // row below otherwise.
            if ( isup == true) temp = gyounum - 1;
            else temp = gyounum + 1;

            // Column 0 holds the row numbers, which stay where they are.
            for (int num = 1; num < GridView.ColumnCount; num++)
            {
                // Each column trades cells between the two rows, so the whole record moves while
                // column 0's numbers stay fixed.
                Data[pagenum].Data[num, tempstart] = Data[pagenum].Data[num, temp];
                Data[pagenum].Data[num, temp] = nTempColumn[num];
            }

            /// 保存部！
            GridView[yokonum, gyounum].Selected = false;
            // gyounum now names the row the record moved to, and it is used to reselect the cell
            // after the redraw.
            gyounum = temp;



            /// リンクの修復を行う
            RepairColumnMoveLink(pagenum, yokonum, tempstart, temp);

            // The redraw comes after the link repair so the grid shows the swapped references.
            UpdateData(false);
            GridView[yokonum, gyounum].Selected = true;
            // Moving the current cell as well lets repeated calls keep moving the same record.
            GridView.CurrentCell = GridView[yokonum, gyounum];
        }


        /// <summary>
        /// 行を移動させる
        /// </summary>
        public void RowMove(bool isright)
        {
            // Same flow as ColumnMove, but it swaps the cursor column with its left or right
            // neighbour.
            UpdateData(true);
            int pagenum = this.CurrentPageNum;
            int yokonum = GridView.CurrentCell.ColumnIndex;
            int gyounum = GridView.CurrentCell.RowIndex;

            int tempstart = 0;
            int temp = 0;
            /// リミッター設定部！
            if (yokonum == 0) return;
            // Column 0 never moves and column 1 cannot swap into it; the last column cannot move
            // right.
            if (yokonum == 1 && isright == false ) return;
            if (yokonum == GridView.ColumnCount - 1 && isright == true) return;


            /// データ保存部
            string[] nTempColumn = new string[GridView.RowCount];
            // Every row is kept, including the title and both link settings, so a column's link
            // moves with it.
            for (int tate = 0; tate < GridView.RowCount; tate++)
            {
                nTempColumn[tate] = Data[pagenum].Data[yokonum, tate];
            }


            /// データ作成部
            tempstart = yokonum;

            if (isright == true) temp = yokonum + 1;
            else temp = yokonum - 1;

            // Loops over all rows from 0, unlike ColumnMove, whose loop starts at column 1.
            for (int num = 0; num < GridView.RowCount; num++)
            {
                Data[pagenum].Data[tempstart, num] = Data[pagenum].Data[temp, num];
                Data[pagenum].Data[temp, num] = nTempColumn[num];
            }

            /// 保存部！
            GridView[yokonum, gyounum].Selected = false;
            // yokonum now holds the destination column for reselecting after the redraw; the
            // repair call uses tempstart and temp.
            yokonum = temp;

            /// リンクの修復を行う
            RepairRowMoveLink(pagenum, yokonum, tempstart, temp);

            // Redraws after the link repair, then selects the moved column at the same row.
            UpdateData(false);
            GridView[yokonum, gyounum].Selected = true;
            GridView.CurrentCell = GridView[yokonum, gyounum];
        }

        /// <summary>
        /// リンクのデータを修復する
        /// </summary>
        public void RepairColumnMoveLink(int pagenum , int yokonum , int tate1 , int tate2)
        {
            // References are swapped rather than shifted: for a move between rows 4 and 5, a
            // stored 4 becomes 5 and a 5 becomes 4, and every other value stays.
            int idlen = this.Data.Count;
            for (int id = 0; id < idlen; id++)
            {
                int gyolen = Data[id].Data.GetLength(0);
                for (int gyo = 0; gyo < gyolen; gyo++)
                {
                    /// 見出し行だったら飛ばす
                    if (gyo == 0) continue;


                    /// ページがリンクされていなかったら入力しない
                    if (int.Parse(this.Data[id].Data[gyo, 1]) != pagenum) continue;

                    int yokolen = Data[id].Data.GetLength(1);
                    // Checks data cells only, from row 3 on, in columns whose link page is
                    // pagenum.
                    for (int yoko = 3; yoko < yokolen; yoko++) ///番号埋め込み列は無視する
                    {
                        int iTemp;
                        if (int.TryParse(Data[id].Data[gyo, yoko], out iTemp) == true)
                        {
                            /// リンクされている行番号を入れ替える
                            int temp = int.Parse(Data[id].Data[gyo, yoko]);
                            if (temp == tate1) Data[id].Data[gyo, yoko] = tate2.ToString();
                            else if( temp == tate2 ) Data[id].Data[gyo, yoko] = tate1.ToString();

                        }
                    }
                }
            }
        }
        /// <summary>
        /// リンクのデータを修復する
        /// </summary>
        public void RepairRowMoveLink(int pagenum, int yokonum, int yoko1, int yoko2)
        {
            // Only row 2, the link column, is touched. A column on any page that points at this
            // page's column yoko1 is repointed to yoko2, and the reverse; for columns 2 and 3, a
            // stored 2 becomes 3 and a 3 becomes 2.
            int idlen = this.Data.Count;
            for (int id = 0; id < idlen; id++)
            {
                int gyolen = Data[id].Data.GetLength(0);
                for (int gyo = 0; gyo < gyolen; gyo++)
                {
                    /// 見出し行だったら飛ばす
                    if (gyo == 0) continue;


                    /// ページがリンクされていなかったら入力しない
                    if (int.Parse(this.Data[id].Data[gyo, 1]) != pagenum) continue;

                    if (int.Parse(this.Data[id].Data[gyo, 2]) == yoko1)
                    {
                        this.Data[id].Data[gyo, 2] = yoko2.ToString();
                    }
                    else if (int.Parse(this.Data[id].Data[gyo, 2]) == yoko2)
                    {
                        this.Data[id].Data[gyo, 2] = yoko1.ToString();
                    }
                }
            }
        }


        /// <summary>
        /// 主要となる行を設定する
        /// </summary>
        public void SetMainum()
        {
            // If the cursor is on the last row, a row is added first. The cursor row is taken
            // before that, since Mono leaves CurrentCell on the added row.
            int mainrow = GridView.CurrentCell.RowIndex;
            // Only a cursor on the last row triggers AddRow, so the marked row is never left as
            // the last row.
            if (GridView.RowCount - 1 == GridView.CurrentCell.RowIndex )
            {
                AddRow();
            }
            // Stores the grid, including any added row, so mainrow is a valid row in Data.
            UpdateData(true);



            /// データの変更を行う
            for ( int yoko = 1 ; yoko < GridView.ColumnCount ; yoko ++ )
            {
                // Sets the row to "-1" in every column but 0. In value view a linked column then
                // shows "無効値" there, while an unlinked column shows "-1".
                this.Data[this.CurrentPageNum].Data[yoko, mainrow] = "-1";
            }

            /// データビューに反映させる
            UpdateData(false);
        }

        /// <summary>
        /// コラムを下に一足す
        /// </summary>
        public void AddColumn()
        {
            // Adds one empty column at the right end through ChangeColumns.
            ChangeColumns(this.GridView, g => g.ColumnCount += 1);
            // Adds a grid column and then validates, so its link cells get "-1" before it is read
            // back.
            this.F_GridView_CellValidated(null, null);
            // Stores the widened grid into the current page.
            UpdateData(true);
        }

        /// <summary>
        /// 行を下に一足す
        /// </summary>
        public void AddRow()
        {
            // Adds one row at the bottom; the validation pass numbers it in column 0 before it is
            // stored.
            this.GridView.RowCount += 1;
            this.F_GridView_CellValidated(null, null);
            UpdateData(true);
        }

        /// <summary>
        /// 新規のページを加えて、そのページに移動する
        /// </summary>
        public void AddNewPage(string name)
        {
            // The new page starts [2,2], and InitDataPage gives it the default headings and one
            // unlinked column.
            Data.Add(new GridDataList( name , 2));
            InitDataPage(Data.Count - 1);

            // Reads the grid back into the current page, then shows the new page.
            UpdateData(true);
            // CurrentPageNum is switched only after the read-back, which keeps the old page's grid
            // from being written into the new page.
            CurrentPageNum = Data.Count - 1;
            UpdateData(false);
        }
        /// <summary>
        /// データの数をゲットする
        /// </summary>
        public int GetNumPage()
        {
            return this.Data.Count;
        }

        /// <summary>
        /// ページのチェンジ！
        /// </summary>
        public void ChangePage(int pagenum)
        {
            // Stores the grid into the page being left (skipped in value view), then draws the
            // chosen page; the list box selection is not changed here.
            this.Data[this.CurrentPageNum].SetDataFromGridView(this);
            this.CurrentPageNum = pagenum;
            this.Data[this.CurrentPageNum].SetDataToGridView(this);
        }

        /// <summary>
        /// ページの名前を変えてしまう　チェンジ
        /// </summary>
        public void ChangeName( int pagenum , string name )
        {
            // Only the stored name changes; the list box shows it after the next UpdateData.
            this.Data[pagenum].DataListName = name;
        }

        /// <summary>
        /// 指定したパスにファイルを保存する(拡張子は.cdd)
        /// </summary>
        public void Save( string filepath )
        {
            // Grid edits are stored first so the file matches what link view shows.
            UpdateData(true);
            // The file is overwritten, not appended to, and written as Shift_JIS, the encoding
            // that Load and LoadSaveFunc read with.
            SW = new StreamWriter(filepath, false, Encoding.GetEncoding("shift_jis"));

            /// データのページ数を出力する。
            SW.WriteLine(this.Data.Count.ToString());

            /// データを保存してく！
            for (int num = 0; num < this.Data.Count; num++) SavePage(num);
            // SavePage writes through the SW field, so it can only be called while Save has the
            // file open.
            SW.Close();
            SW.Dispose();

        }

        /// <summary>
        /// データをページごとに保存する
        /// </summary>
        public void SavePage(int pagenum)
        {

            /// 最初に名前を出力する。
            SW.WriteLine(this.Data[pagenum].DataListName);
            // After the name come the row count and then the column count, the reverse of the
            // table's index order; LoadPage reads them in this order.
            SW.WriteLine(this.Data[pagenum].Data.GetLength(1));
            SW.WriteLine(this.Data[pagenum].Data.GetLength(0));
            /// 列切り替わり
            for (int yoko = 0; yoko < Data[pagenum].Data.GetLength(1); yoko++)
            {
                /// 行切り替わり
                for (int tate = 0; tate < this.Data[pagenum].Data.GetLength(0); tate++)
                {
                    // Cells go out row by row, each row left to right. A 2-column, 4-row page
                    // gives the name, "4", "2", then 8 cell lines.
                    string cell =  Data[pagenum].Data[tate, yoko];
                    // A null cell is written as an empty line, which LoadPage reads back as "".
                    if ( cell != null)
                    {
                    char[] chars = cell.ToCharArray();
                    for (int num = 0; num < chars.Length; num++)
                    {
                        // Line breaks inside a cell become '^' and '@' so each cell stays on one
                        // line; a cell holding "a\r\nb" is written as "a^@b".
                        if (chars[num] == '\r') chars[num] = '^';
                        if (chars[num] == '\n') chars[num] = '@';
                    }
                    SW.WriteLine(new string(chars));
                    }
                    else SW.WriteLine(Data[pagenum].Data[tate, yoko]);
                }
            }
        }

        /// <summary>
        /// 指定したパスからファイルを読み込む(拡張子は.cdd)
        /// </summary>
        public void Load(string filepath)
        {
            // Pages are read into a new list. If the file cannot be read, the old pages come
            // back and are shown again before the error goes on to the caller.
            List<GridDataList> olddata = Data;
            Data = new List<GridDataList>();
            SR = new StreamReader(filepath, Encoding.GetEncoding("shift_jis"));
            try
            {
                // The first line is the page count, and LoadPage then reads each page in file
                // order.
                int maxpage = int.Parse( SR.ReadLine() );
                // LoadPage appends to Data and then indexes it by num, so pages must be read from
                // 0 upward into the emptied list.
                for (int num = 0; num < maxpage; num++) LoadPage(num);
            }
            catch
            {
                Data = olddata;
                UpdateData(false);
                throw;
            }
            finally
            {
                SR.Close();
                SR.Dispose();
            }
            // A successful load always opens on page 0.
            CurrentPageNum = 0;
            Data[CurrentPageNum].SetDataToGridView( this);

            // Reads the grid back into page 0 and redraws it, which also rebuilds the page list
            // and name box for the loaded pages.
            UpdateData(true);
        }

        /// <summary>
        /// ページごとにデータを読み込む
        /// </summary>
        public void LoadPage(int pagenum)
        {
            /// 最初にページ名を読み込む
            string temp = SR.ReadLine();
            // The name line is used as is, and the page is added before its table is read.
            Data.Add(new GridDataList(temp , 2));

            // The row count comes first, then the column count, as SavePage writes them; the table
            // is allocated [columns, rows].
            int yokonum = int.Parse(SR.ReadLine());
            int tatenum = int.Parse(SR.ReadLine());
            Data[pagenum].Data = new string[tatenum ,yokonum];
            /// 列切り替わり
            for (int yoko = 0; yoko < yokonum; yoko++)
            {
                /// 行切り替わり
                for (int tate = 0; tate < tatenum; tate++)
                {
                    // A file that ends early gives null here or to int.Parse above, and the
                    // resulting exception reaches Load's catch.
                    string str = SR.ReadLine();
                    if (str != "")
                    {
                        char[] chars = str.ToCharArray();
                        for (int num = 0; num < chars.Length; num++)
                        {
                            // Reverses SavePage's encoding, so every '^' and '@' read from the
                            // file becomes CR or LF.
                            if (chars[num] == '^') chars[num] = '\r';
                            if (chars[num] == '@') chars[num] = '\n';
                        }
                        str = new string(chars);
                        Data[pagenum].Data[tate, yoko] = str;
                    }
                    else Data[pagenum].Data[tate, yoko] = "";
                }
            }
        }

        /// <summary>
        /// ダイアログを表示させ
        /// Filter ファイル|*.cdd|すべてのファイル|*.*
        /// ファイルを保存する(拡張子は.cdd)
        /// </summary>
        public void SaveFunc()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "名前をつけて保存";
            dialog.Filter = "CDD ファイル|*.cdd|すべてのファイル|*.*";
            // Nothing is written if the dialog is cancelled.
            if( dialog.ShowDialog() == DialogResult.OK) Save(dialog.FileName);
        }

        /// <summary>
        /// ダイアログを表示させ
        /// Filter ファイル|*.cdd|すべてのファイル|*.*
        /// ファイルを開く(拡張子は.cdd)
        /// </summary>
        public void LoadFunc()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "開くcddファイルを選択";
            dialog.Filter = "CDD ファイル|*.cdd|すべてのファイル|*.*";
            if ( dialog.ShowDialog() == DialogResult.OK)
            {
                // Set to -1 before loading. A successful Load sets page 0; if reading the pages
                // fails, UpdateData turns -1 into 0, so the restored pages open on their first
                // page.
                CurrentPageNum = -1;
                Load(dialog.FileName);
            }
        }

        /// <summary>
        /// データのリストを格納するための内部クラスだよ
        /// </summary>
        public class GridDataList
        {
            public string DataListName = "";
            public string[,] Data = null;
            /// <summary>
            /// The table is numrow columns by 2 rows; the callers in this file replace it before it
            /// is shown.
            /// </summary>
            public GridDataList( string name, int numrow)
            {
                Data = new string[numrow, 2];
                DataListName = name;
            }
            /// <summary>
            /// GridViewのデータを受け取る
            /// </summary>
            public void SetDataFromGridView(DataGridView_Original gridview)
            {
                // In value view the grid holds resolved values, so nothing is read back and Data
                // keeps the link numbers.
                if (gridview.IsLinkMode == false) return;
                Data.Initialize();
                // A fresh table is sized to the grid, so added or removed rows and columns are
                // picked up.
                Data = new string[gridview.GridView.ColumnCount, gridview.GridView.RowCount];

                for (int x = 0; x < gridview.GridView.ColumnCount; x++)
                {
                    for (int y = 0; y < gridview.GridView.RowCount; y++)
                    {
                        Data[x, y] = (string)gridview.GridView[x, y].Value;
                    }
                }
            }

            /// <summary>
            /// GridViewにデータをあげる
            /// </summary>
            public void SetDataToGridView(DataGridView_Original gridview)
            {
                // The grid is resized to the table first: dimension 0 gives the columns and
                // dimension 1 the rows.
                ChangeColumns(gridview.GridView, g => g.ColumnCount = Data.GetLength(0));
                gridview.GridView.RowCount = Data.GetLength(1);
                for (int x = 0; x < gridview.GridView.ColumnCount; x++)
                {
                    for (int y = 0; y < gridview.GridView.RowCount; y++)
                    {
                        if (gridview.IsLinkMode == false)
                        {
                            // Only data cells (rows 3 on, columns 1 on) are resolved; labels, the
                            // title row and the link rows show as stored.
                            if (y > 2 && x != 0)
                            {
                                /// 読み込むページ
                                int pagenum = int.Parse(Data[x, 1]);
                                /// 読み込むデータのグリッド
                                int gridnum = int.Parse(Data[x, 2]);
                                int iTemp;

                                /// 無効値チェック
                                if (pagenum == -1 || gridnum == -1 || int.TryParse(Data[x, y], out iTemp) == false)
                                {
                                    // Unlinked columns and non-numeric cells show their stored
                                    // text.
                                    gridview.GridView[x, y].Value = Data[x, y];
                                }
                                else
                                {
                                    // For example, column 1 with link page 2, link column 3 and a
                                    // cell holding "7" shows page 2's column 3, row 7.
                                    int linknum = int.Parse(Data[x, y]);
                                    // Each bound is checked before indexing: a missing page,
                                    // column or row shows "Error!", a negative row shows "無効値",
                                    // and an empty target shows "数値なし".
                                    if (gridview.Data.Count <= pagenum)
                                    {
                                        gridview.GridView[x, y].Value = "Error!";
                                    }
                                    else if (gridview.Data[pagenum].Data.GetLength(0) <= gridnum)
                                    {
                                        gridview.GridView[x, y].Value = "Error!";
                                    }
                                    else if (gridview.Data[pagenum].Data.GetLength(1) <= linknum)
                                    {
                                        gridview.GridView[x, y].Value = "Error!";
                                    }
                                    else if (linknum < 0)
                                    {
                                        gridview.GridView[x, y].Value = "無効値";
                                    }
                                    else if (gridview.Data[pagenum].Data[gridnum, linknum] == "")
                                    {
                                        gridview.GridView[x, y].Value = "数値なし";
                                    }
                                    else
                                    {
                                        gridview.GridView[x, y].Value = gridview.Data[pagenum].Data[gridnum, linknum];
                                    }
                                }
                            }
                            else
                            {
                                gridview.GridView[x, y].Value = Data[x, y];
                            }
                        }
                        else
                        { 
                            // Link view shows the stored strings unchanged.
                            gridview.GridView[x, y].Value = Data[x, y];
                        }
                    }
                }
            }
        }

    }
}

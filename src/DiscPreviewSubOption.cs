/*
 * Holds one captioned group of commands. The command list is created on the first add, and
 * commands keep the order in which they were added. Disposing disposes each non-null command and
 * then drops the list, so CommandList and GetCommandList return null afterwards.
 */
namespace Bravenia.Logic.DiscPreview
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// SubOptionクラス
    /// </summary>
	public class DiscPreviewSubOption : Bravenia.Logic.DiscPreview.DiscPreviewUIBinding, IDisposable
    {
        // SubOption表示名
        private string m_Caption = null;

        // コマンドリスト
        private ObservableCollection<DiscPreviewCommand>  m_CmdList = null ;

        /// <summary>
        /// コマンドリストを追加。
        /// </summary>
        /// <param name="Cmd">追加するコマンド</param>
        /// <returns>コマンド追加成功なら「true」<br/>
        /// 失敗なら「false」</returns>
        public bool AddCommand(DiscPreviewCommand Cmd)
        {
            if ( null == m_CmdList )
            {
                m_CmdList = new ObservableCollection<DiscPreviewCommand>();
                if ( null == m_CmdList )
                {
                    return  false ;
                }
            }
            // Null commands are accepted and stored; RecDispose later skips them.
            m_CmdList.Add(Cmd) ;
            return  true ;
        }
        /// <summary>コマンドリストを取得</summary>
        public ObservableCollection<DiscPreviewCommand> GetCommandList()
        {
            // Returns the same list as CommandList, which is null until the first AddCommand.
            return  m_CmdList ;
        }
        public DiscPreviewSubOption SubOptionSelf
        {
            get { return this; }
        }
        /// <summary>SubOption表示名</summary>
        public string Captions
        {
            get { return m_Caption; }
            set { m_Caption = value; }
        }
        /// <summary>コマンドリスト</summary>
        public ObservableCollection<DiscPreviewCommand> CommandList
        {
            get { return m_CmdList; }
        }

        #region IDisposable メンバ

        /// <summary>
        /// オブジェクト解放処理
        /// </summary>
        /// <param name="del">「true」なら、メンバ変数解放</param>
        protected virtual void Dispose(bool del)
        {
            // 明示的に解放
            if ( del )
            {
                // Only Dispose() passes true; a call with false releases nothing.
                RecDispose();
            }
        }
        /// <summary>オブジェクト解放</summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Tells the runtime that no finalizer needs to run for this object, since disposal has
            // already been done.
            GC.SuppressFinalize(this);
        }

        #endregion
        /// <summary>
        /// メンバ変数-リストを解放
        /// </summary>
        private void  RecDispose()
        {
            if ( null != m_CmdList )
            {
                int  i, imax = m_CmdList.Count;
                for ( i = 0; i < imax; i++ )
                {
                    // Null entries are skipped, because AddCommand can store them.
                    if ( null != m_CmdList[i] )
                        m_CmdList[i].Dispose();
                }
                IDisposable  icd = m_CmdList as System.IDisposable ;
                if ( null != icd )
                    icd.Dispose();
                // Dropping the reference makes a second Dispose call do nothing, and any later
                // AddCommand starts a new empty list.
                m_CmdList = null ;
            }
        }
    }
}

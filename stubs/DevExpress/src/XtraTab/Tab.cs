// Plain stand-in for DevExpress (not served here): a tab control and its pages, as the Windows Forms ones.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab;

public class TabPageChangingEventArgs : CancelEventArgs
{
	public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page)
	{
		PrevPage = prevPage;
		Page = page;
	}

	public XtraTabPage PrevPage { get; }
	public XtraTabPage Page { get; }
}

public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

public class XtraTabControl : TabControl, ISupportInitialize
{
	/// <summary>Raised before another page is shown; cancelling it keeps the current page.</summary>
	public event TabPageChangingEventHandler SelectedPageChanging;

	protected override void OnSelecting(TabControlCancelEventArgs e)
	{
		base.OnSelecting(e);
		var args = new TabPageChangingEventArgs(SelectedTab as XtraTabPage, e.TabPage as XtraTabPage);
		SelectedPageChanging?.Invoke(this, args);
		e.Cancel |= args.Cancel;
	}

	public new XtraTabPageCollection TabPages => _pages ??= new XtraTabPageCollection(this);

	public XtraTabPage SelectedTabPage
	{
		get => SelectedTab as XtraTabPage;
		set => SelectedTab = value;
	}

	public int SelectedTabPageIndex
	{
		get => SelectedIndex;
		set => SelectedIndex = value;
	}

	public void BeginInit() { }

	public void EndInit() { }

	private XtraTabPageCollection _pages;
}

public class XtraTabPage : TabPage
{
	/// <summary>A hidden page leaves the tab strip and comes back at its place when shown again.</summary>
	public bool PageVisible
	{
		get => _pageVisible;
		set
		{
			if (_pageVisible == value) return;
			_pageVisible = value;
			if (!value && Parent is XtraTabControl owner)
			{
				_hiddenFrom = owner;
				_hiddenIndex = owner.TabPages.IndexOf(this);
				// Hiding removes the page from TabPages, so Count and indexes shift while it is
				// hidden. DevExpress keeps a hidden page in TabPages and only drops its tab
				// header.
				owner.TabPages.Remove(this);
			}
			else if (value && _hiddenFrom != null)
			{
				var pages = ((TabControl)_hiddenFrom).TabPages;
				pages.Insert(Math.Min(_hiddenIndex, pages.Count), this);
				_hiddenFrom = null;
			}
		}
	}

	public bool PageEnabled
	{
		get => Enabled;
		// This only disables the page's contents, and its tab can still be selected here. In
		// DevExpress a disabled page cannot be selected.
		set => Enabled = value;
	}

	private bool _pageVisible = true;
	private XtraTabControl _hiddenFrom;
	private int _hiddenIndex;
}

/// <summary>The pages of a tab control.</summary>
public class XtraTabPageCollection : System.Collections.Generic.IEnumerable<XtraTabPage>
{
	internal XtraTabPageCollection(XtraTabControl owner) => _owner = owner;

	public int Count => ((TabControl)_owner).TabPages.Count;

	public XtraTabPage this[int index] => (XtraTabPage)((TabControl)_owner).TabPages[index];

	public void Add(XtraTabPage page) => ((TabControl)_owner).TabPages.Add(page);

	public void AddRange(XtraTabPage[] pages)
	{
		foreach (var page in pages) Add(page);
	}

	public void Remove(XtraTabPage page) => ((TabControl)_owner).TabPages.Remove(page);

	public bool Contains(XtraTabPage page) => ((TabControl)_owner).TabPages.Contains(page);

	public int IndexOf(XtraTabPage page) => ((TabControl)_owner).TabPages.IndexOf(page);

	public System.Collections.Generic.IEnumerator<XtraTabPage> GetEnumerator()
	{
		foreach (var page in ((TabControl)_owner).TabPages)
			if (page is XtraTabPage xtraPage) yield return xtraPage;
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

	private readonly XtraTabControl _owner;
}

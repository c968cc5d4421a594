/*
 * Shows a thread or a message either as a generated flow document or in an embedded web browser,
 * with the IsWebBrowser flag recording which is active. ViewThread fetches missing thread content
 * on a worker thread, then hands the result to the UI dispatcher, where the document is built. Any
 * fetch or build failure falls back to browsing the thread's URL. The URL kept in Tag lets a
 * double-click switch from the document to the web page.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ForumsBrowser.BusinessObjects;
using ForumsBrowser.ObjectGateway;

namespace ForumsBrowser
{
  /// <summary>
  /// Interaction logic for ThreadViewer.xaml
  /// </summary>

  public partial class ThreadViewer : UserControl
  {
    public static readonly DependencyProperty IsWebBrowserProperty =
        DependencyProperty.Register("IsWebBrowser", typeof(bool), typeof(ThreadViewer), new PropertyMetadata(false));

    public ThreadViewer()
    {
      InitializeComponent();
    }

    public bool IsWebBrowser
    {
      get { return (bool) GetValue(IsWebBrowserProperty); }
      set { SetValue(IsWebBrowserProperty, value); }
    }

    /// <summary>
    /// Sets the flag before navigating; thread.Url must be an absolute URI or the Uri constructor
    /// throws.
    /// </summary>
    public void Browse(BusinessObjects.Thread thread)
    {
      IsWebBrowser = true;
      webBrowser.Navigate(new Uri(thread.Url));
    }

    public void ViewMessage(BusinessObjects.Message msg, bool newFlowDocument)
    {
      IsWebBrowser = false;

      if (msg != null)
      {
        browser.Document = FlowDocumentGenerator.Generate(msg);
        (browser.Template.FindName("PART_ContentHost", browser) as ScrollViewer).ScrollToHome();
      }
      else
        System.Windows.MessageBox.Show("Uh-oh");
    }

    public void ViewThread(BusinessObjects.Thread thread)
    {
      IsWebBrowser = false;
      // Tag keeps this URL for browser_MouseDoubleClick; ViewMessage leaves it untouched.
      this.Tag = thread.Url;

      ThreadStart threadDelegate = delegate
                                       {
                                         BusinessObjects.Thread updatedThread = null;
                                         Exception getError = null;
                                         try
                                         {
                                           // Only incomplete threads are fetched from their XML
                                           // URL; complete ones skip the network call.
                                           if (!thread.IsComplete)
                                             updatedThread = Gateway.ThreadGet(thread.XmlUrl);
                                         }
                                         catch (Exception e)
                                         {
                                           // The exception is held rather than thrown so that it
                                           // can be rethrown on the UI thread, where the catch
                                           // below turns it into the web browser fallback.
                                           getError = e;
                                         }
                                         // The flow document and the viewer are UI objects, so the
                                         // update and the build run on the dispatcher at
                                         // ContextIdle priority, after higher-priority work such
                                         // as input and rendering.
                                         var op = browser.Dispatcher.BeginInvoke((Action)delegate
                                                           {
                                                             try
                                                             {
                                                               if (getError != null)
                                                                 throw getError;
                                                               if (thread.IsComplete)
                                                               {
                                                                 thread.Update(thread);
                                                               }
                                                               else
                                                               {
                                                                 thread.Update(updatedThread);
                                                               }

                                                               browser.Document = FlowDocumentGenerator.Generate(thread);
                                                             }

                                                               // We are protecting against the xml errors! :D
                                                             catch
                                                             {
                                                               MessageBox.Show("Oops! I won't be able to see this thread in thread view.  I'll open it up for you in the web browser instead.\n\nIf you want this to be looked at, post an issue at http://issues.example/ and reference the following URL.\n\n" + thread.Url);
                                                               Browse(thread);
                                                             }
                                                           }, System.Windows.Threading.DispatcherPriority.ContextIdle);
                                         // When the dispatched work finishes, op_Completed scrolls
                                         // the viewer back to the top.
                                         op.Completed += new EventHandler(op_Completed);
                                       };
      var threadEx = new System.Threading.Thread(threadDelegate);
      threadEx.Start();
    }

    void op_Completed(object sender, EventArgs e)
    {
      (browser.Template.FindName("PART_ContentHost", browser) as ScrollViewer).ScrollToHome();
    }

    private void browser_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      // Switches to the web page only while the document view is showing and a thread URL has been
      // stored.
      if (!string.IsNullOrEmpty(this.Tag as string) && !IsWebBrowser)
      {
        IsWebBrowser = true;
        webBrowser.Navigate(new Uri(this.Tag as string));
      }
    }

    /// <summary>
    /// Reports whether the hosting window is active, not whether the browser control itself has
    /// focus; it assumes the control sits inside a window.
    /// </summary>
    public bool WebBrowserFocused
    {
      get
      {
        var window = Window.GetWindow(webBrowser);

        return window.IsActive;
      }
    }
  }
}

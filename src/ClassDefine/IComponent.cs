/*
 * Contract a desktop shell uses to load a component: the example program sets "username" through
 * SetPropertyValue, calls Initialize(null), then passes a panel to SetContainer for the component
 * to draw into.
 */
using System;
using System.Windows.Forms;

namespace ClassDefine
{
    /// <summary>
    /// 桌面外壳加载组件的接口
    /// </summary>
    public interface IComponent
    {
        String GetEventParameter();
        int GetHandle();
        int GetHeight();
        String GetIdentifier();
        int GetLeft();
        int GetTop();
        bool GetVisible();
        int GetWidth();
        String Initialize(String Parameter);
        String Invoke(String MethodName, String Parameter);
        void Position(int Left, int Top);
        void Redraw();
        void Resize(int Width, int Height);
        void SetContainer(Control Container);
        void SetHandle(int Handle);
        string SetPropertyValue(string PropertyName, object PropertyValue);
        void SetVisible(bool Visible);
    }
}

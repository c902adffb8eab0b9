using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MIVAFEN
{
	internal unsafe partial class Module1
	{
        /************************************************
         * 函数名: agh
         * 功能: 获取字符串管理器接口
         ************************************************/
        /// <summary>
        /// 获取字符串管理器接口
        /// </summary>
        /// <returns>返回字符串管理器指针</returns>
        internal static ATL.IAtlStringMgr* agh()
        {
            return AfxGetStringManager();
        }

        /************************************************
         * 函数名: agj
         * 功能: 获取CFindView运行时类信息
         * 描述: 返回CFindView类的运行时类结构指针
         ************************************************/
        /// <summary>
        /// 获取CFindView运行时类信息
        /// </summary>
        /// <returns>返回运行时类结构指针</returns>
        internal static CRuntimeClass* agj()
        {
            return bdr();
        }

        /************************************************
         * 函数名: ago
         * 功能: 构造函数
         * 描述: 初始化查找规范中的字符串成员
         ************************************************/
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="b">s_FindSpecification结构指针</param>
        /// <returns>返回初始化后的结构指针</returns>
        internal static s_FindSpecification* ago(s_FindSpecification* b)
        {
            bcv((ATL.bc*)b);
            return b;
        }

        /************************************************
         * 函数名: agp
         * 功能: 析构函数
         * 描述: 销毁查找规范中的字符串成员
         ************************************************/
        /// <summary>
        /// 析构函数
        /// </summary>
        /// <param name="b">s_FindSpecification结构指针</param>
        internal static void agp(s_FindSpecification* b)
        {
            bcx((ATL.bc*)b);
        }

        /************************************************
         * 函数名: agr
         * 功能: 获取消息映射表
         * 描述: 返回CFindView类的消息映射表指针
         ************************************************/
        /// <summary>
        /// 获取消息映射表
        /// </summary>
        /// <param name="b">CFindView对象指针</param>
        /// <returns>返回消息映射表指针</returns>
        internal static AFX_MSGMAP* agr(CFindView* b)
        {
            return ags();
        }

        /************************************************
         * 函数名: agx
         * 功能: 应用查找规范
         * 描述: 将查找字符串及查找条件复制到查找视图中
         ************************************************/
        /// <summary>
        /// 应用查找规范
        /// </summary>
        /// <param name="b">CFindView对象指针</param>
        /// <param name="pFindSpec">查找规范结构指针</param>
        internal static void agx(CFindView* b, s_FindSpecification* pFindSpec)
        {
            // agz runs before the new settings are copied in, so it works on the old values.
            agz(b);
            // The search string is copied into the string at offset 148. An int (spec offset 4)
            // and two single-byte flags (spec offsets 8 and 9) follow it into 152, 156 and 157.
            bcu((ATL.bc*)((byte*)b + 148), (ATL.bc*)pFindSpec);
            *(int*)((byte*)b + 152) = *(int*)((byte*)pFindSpec + 4);
            *(byte*)((byte*)b + 156) = *(byte*)((byte*)pFindSpec + 8);
            *(byte*)((byte*)b + 157) = *(byte*)((byte*)pFindSpec + 9);
        }

        /************************************************
         * 函数名: agy
         * 功能: 视图初始化
         * 描述: 使窗口失效后刷新视图
         ************************************************/
        /// <summary>
        /// 视图初始化
        /// </summary>
        /// <param name="b">CFindView对象指针</param>
        internal static void agy(CFindView* b)
        {
            // With erase set to 1, the whole client area is invalidated and its background erased
            // before agw rebuilds the view.
            aic((CWnd*)b, 1);
            agw(b);
        }

        /************************************************
         * 函数名: aha
         * 功能: 窗口大小改变
         * 描述: 高度变化时记录新高度并刷新视图
         ************************************************/
        /// <summary>
        /// 窗口大小改变
        /// </summary>
        /// <param name="b">CFindView对象指针</param>
        /// <param name="nType">窗口大小类型</param>
        /// <param name="cx">新窗口宽度</param>
        /// <param name="cy">新窗口高度</param>
        internal static void aha(CFindView* b, uint nType, int cx, int cy)
        {
            // The base handler runs first, so it sees the size before the stored height changes.
            aib((CWnd*)b, nType, cx, cy);
            // The view is refreshed only when the height differs from the stored value at 168. A
            // width-only change does not redraw.
            if (*(int*)((byte*)b + 168) != cy)
            {
                *(int*)((byte*)b + 168) = cy;
                agw(b);
            }
        }

        /************************************************
         * 函数名: ahc
         * 功能: 显示/隐藏事件
         * 描述: 窗口被隐藏时将状态成员重置为-1
         ************************************************/
        /// <summary>
        /// 显示/隐藏事件
        /// </summary>
        /// <param name="b">CFindView对象指针</param>
        /// <param name="bShow">显示标志</param>
        /// <param name="nStatus">状态</param>
        internal static void ahc(CFindView* b, int bShow, uint nStatus)
        {
            ahz((CWnd*)b, bShow, nStatus);
            // When the window is hidden, the field at 188 is set to -1; showing it leaves the
            // field as it is.
            if (bShow == 0)
            {
                *(int*)((byte*)b + 188) = -1;
            }
        }

        /************************************************
         * 函数名: ahf
         * 功能: 空实现
         ************************************************/
        /// <summary>
        /// 空实现
        /// </summary>
        /// <param name="b">CFindView对象指针</param>
        internal static void ahf(CFindView* b)
        {
        }

        /************************************************
         * 函数名: ahg
         * 功能: 更新查找视图
         ************************************************/
        /// <summary>
        /// 更新查找视图
        /// </summary>
        /// <param name="b">CFindView对象指针</param>
        internal static void ahg(CFindView* b)
        {
            agz(b);
        }

        /************************************************
         * 函数名: ahh
         * 功能: 空实现
         ************************************************/
        /// <summary>
        /// 空实现
        /// </summary>
        /// <param name="b">CFindView对象指针</param>
        internal static void ahh(CFindView* b)
        {
        }

        /************************************************
         * 函数名: ahi
         * 功能: 启用窗口
         * 描述: 对窗口句柄调用EnableWindow启用窗口
         ************************************************/
        /// <summary>
        /// 启用窗口
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        internal static void ahi(CWnd* b)
        {
            // The window handle is read at offset 32 of CWnd; every wrapper here depends on that
            // layout.
            EnableWindow(*(int*)((byte*)b + 32), 1);
        }

        /************************************************
         * 函数名: ahj
         * 功能: 禁用窗口
         * 描述: 对窗口句柄调用EnableWindow禁用窗口
         ************************************************/
        /// <summary>
        /// 禁用窗口
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        internal static void ahj(CWnd* b)
        {
            EnableWindow(*(int*)((byte*)b + 32), 0);
        }

        /************************************************
         * 函数名: ahk
         * 功能: DDX/DDV支持
         * 描述: 未实现
         ************************************************/
        /// <summary>
        /// DDX/DDV支持
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="pDX">数据交换对象指针</param>
        internal static void ahk(CWnd* b, CDataExchange* pDX)
        {
        }

        /************************************************
         * 函数名: ahl
         * 功能: 鼠标滚轮事件
         ************************************************/
        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="nFlags">虚拟键标志</param>
        /// <param name="zDelta">滚动增量</param>
        /// <param name="pt">光标位置</param>
        /// <returns>返回处理结果</returns>
        internal static int ahl(CWnd* b, uint nFlags, short zDelta, CPoint pt)
        {
            return bdi(b);
        }

        /************************************************
         * 函数名: ahm
         * 功能: 左键单击事件
         ************************************************/
        /// <summary>
        /// 左键单击事件
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="nFlags">鼠标按键、控制键状态</param>
        /// <param name="point">鼠标指针x,y坐标</param>
        internal static void ahm(CWnd* b, uint nFlags, CPoint point)
        {
            bdi(b);
        }

        /************************************************
         * 函数名: ahn
         * 功能: 获取子菜单
         * 描述: 从父菜单中获取子菜单
         ************************************************/
        /// <summary>
        /// 获取子菜单
        /// </summary>
        /// <param name="b">CMenu对象指针</param>
        /// <param name="nPos">子菜单位置</param>
        /// <returns>返回子菜单指针</returns>
        internal static CMenu* ahn(CMenu* b, int nPos)
        {
            // The menu handle is at offset 4 of CMenu. bde turns the returned handle into a menu
            // object.
            return bde(GetSubMenu(*(int*)((byte*)b + 4), nPos));
        }

        /************************************************
         * 函数名: aho
         * 功能: 坐标转换
         * 描述: 将客户区域的坐标转换为屏幕区域的坐标
         ************************************************/
        /// <summary>
        /// 坐标转换
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="lpPoint">点坐标</param>
        internal static void aho(CWnd* b, tagPOINT* lpPoint)
        {
            ClientToScreen(*(int*)((byte*)b + 32), lpPoint);
        }

        /************************************************
         * 函数名: ahp
         * 功能: 菜单启用状态设置
         * 描述: 设置菜单项的启用标志
         ************************************************/
        /// <summary>
        /// 菜单启用状态设置
        /// </summary>
        /// <param name="b">CMenu对象指针</param>
        /// <param name="nIDEnableItem">菜单项ID值</param>
        /// <param name="nEnable">启用标志</param>
        /// <returns>返回菜单项是否以前启用或禁用的信息</returns>
        internal static uint ahp(CMenu* b, uint nIDEnableItem, uint nEnable)
        {
            return (uint)EnableMenuItem(*(int*)((byte*)b + 4), nIDEnableItem, nEnable);
        }

        /************************************************
         * 函数名: ahq
         * 功能: 加载菜单
         * 描述: 加载菜单资源
         ************************************************/
        /// <summary>
        /// 加载菜单
        /// </summary>
        /// <param name="b">CMenu对象指针</param>
        /// <param name="nIDResource">菜单资源ID值</param>
        /// <returns>返回加载是否成功</returns>
        internal static int ahq(CMenu* b, uint nIDResource)
        {
            // Resource type 4 is RT_MENU. The ID is passed as a numeric resource name to both the
            // handle search and LoadMenuW.
            return bdf(b, LoadMenuW(AfxFindResourceHandle((ushort)nIDResource, 4), (ushort)nIDResource));
        }

        /************************************************
         * 函数名: ahr
         * 功能: 返回对象自身
         ************************************************/
        /// <summary>
        /// 返回对象自身
        /// </summary>
        /// <param name="b">CObject对象指针</param>
        /// <returns>返回CObject对象指针</returns>
        internal static CObject* ahr(CObject* b)
        {
            return b;
        }

        /************************************************
         * 函数名: ahs
         * 功能: 空实现
         ************************************************/
        /// <summary>
        /// 空实现
        /// </summary>
        /// <param name="b">CObject对象指针</param>
        internal static void ahs(CObject* b)
        {
        }

        /************************************************
         * 函数名: ahv
         * 功能: 序列化
         * 描述: 空实现
         ************************************************/
        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="b">CObject对象指针</param>
        /// <param name="ar">文件归档对象指针</param>
        internal static void ahv(CObject* b, CArchive* ar)
        {
        }

        /************************************************
         * 函数名: ahw
         * 功能: 空实现
         ************************************************/
        /// <summary>
        /// 空实现
        /// </summary>
        /// <param name="b">CObject对象指针</param>
        internal static void ahw(CObject* b)
        {
        }

        /************************************************
         * 函数名: ahx
         * 功能: 诊断输出
         * 描述: 空实现
         ************************************************/
        /// <summary>
        /// 诊断输出
        /// </summary>
        /// <param name="b">CObject对象指针</param>
        /// <param name="dc">诊断输出上下文指针</param>
        internal static void ahx(CObject* b, CDumpContext* dc)
        {
        }

        /************************************************
         * 函数名: ahz
         * 功能: 显示/隐藏事件
         ************************************************/
        /// <summary>
        /// 显示/隐藏事件
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="bShow">显示标志</param>
        /// <param name="nStatus">状态</param>
        internal static void ahz(CWnd* b, int bShow, uint nStatus)
        {
            bdi(b);
        }

        /************************************************
         * 函数名: aia
         * 功能: 左键单击事件
         ************************************************/
        /// <summary>
        /// 左键单击事件
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="nFlags">鼠标按键、控制键状态</param>
        /// <param name="point">鼠标指针x,y坐标</param>
        internal static void aia(CWnd* b, uint nFlags, CPoint point)
        {
            bdi(b);
        }

        /************************************************
         * 函数名: aib
         * 功能: 大小改变事件
         ************************************************/
        /// <summary>
        /// 大小改变事件
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="nType">大小类型</param>
        /// <param name="cx">宽度改变值</param>
        /// <param name="cy">高度改变值</param>
        internal static void aib(CWnd* b, uint nType, int cx, int cy)
        {
            bdi(b);
        }

        /************************************************
         * 函数名: aic
         * 功能: 使窗口失效
         * 描述: 设置客户区域为无效区域
         ************************************************/
        /// <summary>
        /// 使窗口失效
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="bErase">是否擦除背景标志</param>
        internal static void aic(CWnd* b, int bErase)
        {
            // A null rectangle invalidates the whole client area.
            InvalidateRect(*(int*)((byte*)b + 32), null, bErase);
        }

        /************************************************
         * 函数名: aid
         * 功能: 显示滚动条设置
         * 描述: 显示/隐藏滚动条
         ************************************************/
        /// <summary>
        /// 显示滚动条设置
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="nBar">要显示/隐藏的滚动条类型</param>
        /// <param name="bShow">显示或隐藏的切换标志</param>
        internal static void aid(CWnd* b, uint nBar, int bShow)
        {
            ShowScrollBar(*(int*)((byte*)b + 32), (int)nBar, bShow);
        }

        /************************************************
         * 函数名: aie
         * 功能: 获取内部指针
         * 描述: 获取CPtrArray类内部私有变量
         ************************************************/
        /// <summary>
        /// 获取内部指针
        /// </summary>
        /// <param name="b">CPtrArray对象指针</param>
        /// <returns>返回m_pData成员变量（指针地址）</returns>
        internal static void** aie(CPtrArray* b)
        {
            // m_pData is at offset 4 and m_nSize at offset 8 of CPtrArray; aie and aif rely on
            // that layout.
            return *(void***)((byte*)b + 4);
        }

        /************************************************
         * 函数名: aif
         * 功能: 获取元素个数
         * 描述: 获取CPtrArray类内部私有变量
         ************************************************/
        /// <summary>
        /// 获取元素个数
        /// </summary>
        /// <param name="b">CPtrArray对象指针</param>
        /// <returns>返回m_nSize成员变量值</returns>
        internal static int aif(CPtrArray* b)
        {
            return *(int*)((byte*)b + 8);
        }

        /************************************************
         * 函数名: aih
         * 功能: 释放DC
         * 描述: 释放客户区域的绘图DC
         ************************************************/
        /// <summary>
        /// 释放DC
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="pDC">DC对象指针</param>
        /// <returns>返回释放DC函数的执行结果</returns>
        internal static int aih(CWnd* b, CDC* pDC)
        {
            // The DC handle is at offset 4 of CDC. The DC must come from aii on the same window.
            return ReleaseDC(*(int*)((byte*)b + 32), *(int*)((byte*)pDC + 4));
        }

        // 注意：这个函数实际上是系统API，不是类的成员函数
        /************************************************
         * 函数名: GetTextMetrics
         * 功能: 获取设备环境的字体度量
         * 描述: 获取物理字体的度量（字符高度、平均和最大字符宽度）
         ************************************************/
        /// <summary>
        /// 获取设备环境的字体度量
        /// </summary>
        /// <param name="hdc">设备环境句柄</param>
        /// <param name="lptm">文本度量结构体指针</param>
        /// <returns>返回获取字体度量的结果</returns>
        internal static int GetTextMetrics(HDC__* hdc, tagTEXTMETRICW* lptm)
        {
            return GetTextMetricsW(hdc, lptm);
        }

        /************************************************
         * 函数名: aii
         * 功能: 获取DC
         * 描述: 获取客户区域的绘图DC
         ************************************************/
        /// <summary>
        /// 获取DC
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <returns>返回DC对象指针</returns>
        internal static CDC* aii(CWnd* b)
        {
            // GetDC can return a null handle, and that value is passed to bdk unchecked.
            return bdk(GetDC(*(int*)((byte*)b + 32)));
        }

        /************************************************
         * 函数名: aij
         * 功能: CSize默认的构造函数
         * 描述: 没有进行初始化
         ************************************************/
        /// <summary>
        /// CSize默认的构造函数
        /// </summary>
        /// <param name="b">CSize对象指针</param>
        /// <returns>返回CSize对象指针</returns>
        internal static CSize* aij(CSize* b)
        {
            // The fields are left unset; callers must assign both before reading them.
            return b;
        }

        /************************************************
         * 函数名: aik
         * 功能: operator delete操作符
         * 描述: 转到operator delete执行
         ************************************************/
        /// <summary>
        /// operator delete操作符
        /// </summary>
        /// <param name="p">要删除对象的指针地址</param>
        internal static void aik(void* p)
        {
            delete(p);
        }

        /************************************************
         * 函数名: ail
         * 功能: operator new操作符
         * 描述: 转到operator new执行
         ************************************************/
        /// <summary>
        /// operator new操作符
        /// </summary>
        /// <param name="nSize">要分配的字节数</param>
        /// <returns>返回地址块指针</returns>
        internal static void* ail(uint nSize)
        {
            return @new(nSize);
        }

        /************************************************
         * 函数名: aim
         * 功能: 获取消息映射表
         * 描述: 应用程序类消息映射表
         ************************************************/
        /// <summary>
        /// 获取消息映射表
        /// </summary>
        /// <param name="b">CLTUVMWApp对象指针</param>
        /// <returns>返回消息映射表指针</returns>
        internal static AFX_MSGMAP* aim(CLTUVMWApp* b)
        {
            return ain();
        }

        /************************************************
         * 函数名: aiq
         * 功能: 以CWinApp形式转交应用程序对象处理
         ************************************************/
        /// <summary>
        /// 以CWinApp形式转交应用程序对象处理
        /// </summary>
        /// <param name="b">CLTUVMWApp对象指针</param>
        internal static void aiq(CLTUVMWApp* b)
        {
            bei((CWinApp*)b);
        }

        /************************************************
         * 函数名: ait
         * 功能: 生成包含异常类型、方法名、对象源、调用堆栈等信息的字符串
         * 描述: 内部异常递归追加
         ************************************************/
        /// <summary>
        /// 生成包含异常类型、方法名、对象源、调用堆栈等信息的字符串
        /// </summary>
        /// <param name="ex">异常对象</param>
        /// <param name="sb">字符串缓冲区</param>
        internal static void ait(Exception ex, StringBuilder sb)
        {
            // Every field is written even when it is null, which gives an empty value after the
            // label.
            sb.AppendFormat("Error type {0}\r\n", ex.GetType());
            sb.AppendFormat("Source object: {0}\r\n", ex.Source);
            sb.AppendFormat("Method name {0}\r\n", ex.TargetSite);
            sb.AppendFormat("Message description: {0}\r\n", ex.Message);
            sb.AppendFormat("Calling stack: {0}\r\n\r\n", ex.StackTrace);

            // Inner exceptions are appended depth first after the outer one, each block ending
            // with a blank line. The chain is followed until InnerException is null.
            if (ex.InnerException != null)
                ait(ex.InnerException, sb);
        }

        /************************************************
         * 函数名: aiw
         * 功能: 退出应用程序
         * 描述: 关闭应用程序持有的句柄
         ************************************************/
        /// <summary>
        /// 退出应用程序
        /// </summary>
        /// <param name="b">CLTUVMWApp对象指针</param>
        /// <returns>应用程序退出状态</returns>
        internal static int aiw(CLTUVMWApp* b)
        {
            // The handle at 164 is closed once and then zeroed, so a second exit call neither
            // closes it again nor calls DebugTerminateOnce again.
            if (*(int*)((byte*)b + 164) != 0)
            {
                // This runs before CloseHandle while the handle is still valid.
                DebugTerminateOnce();
                CloseHandle(*(int*)((byte*)b + 164));
                *(int*)((byte*)b + 164) = 0;
            }
            // The base class exit always runs, whether or not the handle was set.
            return bdv((CWinApp*)b);
        }

        /************************************************
         * 函数名: aiz
         * 功能: 构造关于对话框
         * 描述: 调用CDialog基类初始化
         ************************************************/
        /// <summary>
        /// 构造关于对话框
        /// </summary>
        /// <param name="b">CAboutDlg对象指针</param>
        internal static void aiz(CAboutDlg* b)
        {
            bdt((CDialog*)b);
        }

        /************************************************
         * 函数名: aja
         * 功能: DDX/DDV支持
         * 描述: DDX/DDV支持
         ************************************************/
        /// <summary>
        /// DDX/DDV支持
        /// </summary>
        /// <param name="b">CAboutDlg对象指针</param>
        /// <param name="pDX">数据交换对象指针</param>
        internal static void aja(CAboutDlg* b, CDataExchange* pDX)
        {
            ahk((CWnd*)b, pDX);
        }

        /************************************************
         * 函数名: ajb
         * 功能: 获取消息映射表
         * 描述: 关于对话框类消息映射表
         ************************************************/
        /// <summary>
        /// 获取消息映射表
        /// </summary>
        /// <param name="b">CAboutDlg对象指针</param>
        /// <returns>返回消息映射表指针</returns>
        internal static AFX_MSGMAP* ajb(CAboutDlg* b)
        {
            return ajc();
        }

        /************************************************
         * 函数名: aje
         * 功能: 以对话框资源ID初始化对话框
         * 描述: 将资源ID作为资源名称转交处理
         ************************************************/
        /// <summary>
        /// 以对话框资源ID初始化对话框
        /// </summary>
        /// <param name="b">CDialog对象指针</param>
        /// <param name="nIDTemplate">对话框资源ID</param>
        /// <param name="pParentWnd">父窗口指针</param>
        /// <returns>返回处理结果</returns>
        internal static int aje(CDialog* b, uint nIDTemplate, CWnd* pParentWnd)
        {
            // The numeric ID is passed as a pointer-sized name, so the string overload treats it
            // as an integer resource.
            return aje(b, (char*)(ushort)nIDTemplate, pParentWnd);
        }

        /************************************************
         * 函数名: ajf
         * 功能: 允许窗口拖入文件
         * 描述: 允许窗口接受被拖进窗口内的文件
         ************************************************/
        /// <summary>
        /// 允许窗口拖入文件
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        /// <param name="bAccept">允许标志</param>
        internal static void ajf(CWnd* b, int bAccept)
        {
            DragAcceptFiles(*(int*)((byte*)b + 32), bAccept);
        }

        /************************************************
         * 函数名: ajg
         * 功能: 更新窗口
         * 描述: 立即更新窗口工作区
         ************************************************/
        /// <summary>
        /// 更新窗口
        /// </summary>
        /// <param name="b">CWnd对象指针</param>
        internal static void ajg(CWnd* b)
        {
            UpdateWindow(*(int*)((byte*)b + 32));
        }

        /************************************************
         * 函数名: ajk
         * 功能: 获取字符串ID
         * 描述: 获取CStringResource类ID变量
         ************************************************/
        /// <summary>
        /// 获取字符串ID
        /// </summary>
        /// <param name="b">CStringResource对象指针</param>
        /// <returns>返回字符串资源ID</returns>
        internal static uint ajk(CStringResource* b)
        {
            return (uint)*(int*)((byte*)b + 16);
        }

        /************************************************
         * 函数名: ajn
         * 功能: 获取控件ID
         * 描述: 获取控件ID
         ************************************************/
        /// <summary>
        /// 获取控件ID
        /// </summary>
        /// <param name="b">CControlResource对象指针</param>
        /// <returns>返回控件ID</returns>
        internal static uint ajn(CControlResource* b)
        {
            return (uint)*(int*)((byte*)b + 32);
        }

        /************************************************
         * 函数名: aka
         * 功能: 获取运行时类信息
         * 描述: 返回CLTUVMWDoc类的运行时类结构指针
         ************************************************/
        /// <summary>
        /// 获取运行时类信息
        /// </summary>
        /// <returns>返回运行时类结构指针</returns>
        internal static CRuntimeClass* aka()
        {
            return bew();
        }

        /************************************************
         * 函数名: akd
         * 功能: 获取消息映射表
         * 描述: 文档类消息映射表定义
         ************************************************/
        /// <summary>
        /// 获取消息映射表
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <returns>返回消息映射表指针</returns>
        internal static AFX_MSGMAP* akd(CLTUVMWDoc* b)
        {
            return ake();
        }

        /************************************************
         * 函数名: akk
         * 功能: 文档初始化
         * 描述: 清零各分页的计数及文档状态成员
         ************************************************/
        /// <summary>
        /// 文档初始化
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <returns>文档初始化结果</returns>
        internal static int akk(CLTUVMWDoc* b)
        {
            // If the base document fails to open, the method returns 0 with all counters
            // unchanged.
            if (ber((CDocument*)b) == 0)
                return 0;

            // This clears the changed-string counter of all 14 page records (offset 84 + i*60 +
            // 20) that aly adjusts. For page 13 that is offset 884.
            for (int i = 0; i < 14; i++)
                *(int*)((byte*)b + 84 + i * 60 + 20) = 0;

            *(int*)((byte*)b + 1004) = 0;
            *(int*)((byte*)b + 1008) = 0;
            *(int*)((byte*)b + 1012) = 0;

            // The three fields at 1004 to 1012 are reset too, before success is reported.
            return 1;
        }

        /************************************************
         * 函数名: akm
         * 功能: 向主窗口发送命令消息
         * 描述: 向主窗口发送WM_COMMAND(273)消息，命令ID为32003
         ************************************************/
        /// <summary>
        /// 向主窗口发送命令消息
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <returns>总是返回1</returns>
        internal static int akm(CLTUVMWDoc* b)
        {
            // The message is posted as WM_COMMAND with command 32003 and the result is ignored, so
            // the method always reports 1.
            ant(AfxGetMainWnd(), 273u, 32003u, 0);

            return 1;
        }

        /************************************************
         * 函数名: ako
         * 功能: 字符串表销毁
         * 描述: 字符串表销毁
         ************************************************/
        /// <summary>
        /// 字符串表销毁
        /// </summary>
        /// <param name="b">StringTable对象指针</param>
        /// <param name="c">销毁标志</param>
        /// <returns>字符串表指针</returns>
        internal static void* ako(CLTUVMWDoc.StringTable* b, uint c)
        {
            // The pointer array is destroyed first. The memory itself is freed only when bit 0 of
            // c is set, which lets one routine serve both stack and heap objects. The returned
            // pointer must not be used after a delete.
            akp(b);

            // delete this only if 1 passed in
            if ((c & 0x00000001) != 0)
                delete((void*)b);

            return (void*)b;
        }

        /************************************************
         * 函数名: akp
         * 功能: 析构函数
         * 描述: 销毁StringTable中的指针数组
         ************************************************/
        /// <summary>
        /// 析构函数
        /// </summary>
        /// <param name="b">StringTable对象指针</param>
        internal static void akp(CLTUVMWDoc.StringTable* b)
        {
            // Only the pointer array is destroyed; the strings it points to are not deleted here.
            bey((CPtrArray*)((byte*)b + 4));
        }

        /************************************************
         * 函数名: akr
         * 功能: 在对话框中查找控件资源
         * 描述: 在对话框中查找控件资源
         ************************************************/
        /// <summary>
        /// 在对话框中查找控件资源
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="dwIDDialog">对话框资源ID</param>
        /// <param name="dwIDControl">对话框控件ID</param>
        /// <returns>控件资源指针</returns>
        internal static CControlResource* akr(CLTUVMWDoc* b, uint dwIDDialog, uint dwIDControl)
        {
            // The dialog ID is passed as a pointer-sized integer, so it is looked up the same way
            // as any other numeric name.
            CDialogInfo* pDialogInfo = alv(b, (char*)(ushort)dwIDDialog);
            if (pDialogInfo != null)
            {
                // The count is re-read each pass and compared as unsigned.
                for (uint i = 0; i < aif((CPtrArray*)((byte*)pDialogInfo + 20)); i++)
                {
                    DialogItem* pItem = (DialogItem*)aie((CPtrArray*)((byte*)pDialogInfo + 20))[i];
                    // A dialog item's first field is its control ID, and its control resource
                    // pointer is at offset 16. The first match wins.
                    if (*(uint*)pItem == dwIDControl)
                        return *(CControlResource**)((byte*)pItem + 16);
                }
            }
            // Both a missing dialog and a missing control give null.
            return null;
        }

        /************************************************
         * 函数名: aks
         * 功能: 清除文档中查找的数据
         * 描述: 清除文档中查找的数据
         ************************************************/
        /// <summary>
        /// 清除文档中查找的数据
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        internal static void aks(CLTUVMWDoc* b)
        {
            // Each find result is freed before the array is emptied. Emptying first would lose the
            // pointers, and skipping the delete would leak the 8-byte blocks made by aku.
            for (uint i = 0; i < aif((CPtrArray*)((byte*)b + 924)); i++)
                delete(biq((CPtrArray*)((byte*)b + 924))[i]);

            // After this the array is empty, but the resources the results pointed at are left
            // untouched.
            anu((CPtrArray*)((byte*)b + 924));
        }

        /************************************************
         * 函数名: akt
         * 功能: 获取文档中查找的数据
         * 描述: 获取文档中查找的数据
         ************************************************/
        /// <summary>
        /// 获取文档中查找的数据
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <returns>返回查找数据集合</returns>
        internal static CPtrArray* akt(CLTUVMWDoc* b)
        {
            return (CPtrArray*)((byte*)b + 924);
        }

        /************************************************
         * 函数名: aku
         * 功能: 插入一条文档中查找的数据
         * 描述: 插入一条文档中查找的数据
         ************************************************/
        /// <summary>
        /// 插入一条文档中查找的数据
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="indexPage">分页下标</param>
        /// <param name="pResource">资源对象指针</param>
        internal static void aku(CLTUVMWDoc* b, int indexPage, CResource* pResource)
        {
            // Each result is 8 bytes: the page index at offset 0, and the resource pointer at
            // offset 4. The resource is referenced, not copied, and aks frees only this block.
            FindOutcome* pFindOutcome = (FindOutcome*)@new(8u);
            *(int*)pFindOutcome = indexPage;
            *(CResource**)((byte*)pFindOutcome + 4) = pResource;
            // Results are appended in call order, with no check for duplicates.
            anq((CPtrArray*)((byte*)b + 924), (void*)pFindOutcome);
        }

        /************************************************
         * 函数名: akv
         * 功能: 序列化文档参数
         * 描述: 序列化文档参数
         ************************************************/
        /// <summary>
        /// 序列化文档参数
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="ar">文件归档对象</param>
        internal static void akv(CLTUVMWDoc* b, CArchive* ar)
        {
            anp(ar);
        }

        /************************************************
         * 函数名: akz
         * 功能: 判断资源名称前缀是否与DLL名称匹配
         * 描述: 取资源名称第一个点号及之前的部分与DLL名称比较
         ************************************************/
        /// <summary>
        /// 判断资源名称前缀是否与DLL名称匹配
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="strResourceName">资源文件名称</param>
        /// <param name="strDllName">DLL名称</param>
        /// <returns>DLL名称是否以资源名称前缀开头</returns>
        internal static bool akz(CLTUVMWDoc* b, string strResourceName, string strDllName)
        {
            // strResourceName and strDllName must not be null; both are dereferenced unchecked.
            string strName = null;
            // If the name has no dot, IndexOf gives -1 and Remove(0) leaves an empty prefix, which
            // StartsWith accepts, so such a name matches every DLL. For example,
            // "Foo.Bar.resources" keeps "Foo.", so "Foo.dll" matches and "FooBar.dll" does not.
            strName = strResourceName.Remove(strResourceName.IndexOf('.') + 1);
            // The comparison is ordinal-sensitive to case as StartsWith uses the current culture,
            // so the prefix must match the DLL name's case.
            if (strDllName.StartsWith(strName))
            {
                return true;
            }
            return false;
        }

        /************************************************
         * 函数名: ala
         * 功能: 判断DLL中字符串资源表名称
         * 描述: 判断DLL中字符串资源表名称
         ************************************************/
        /// <summary>
        /// 判断DLL中字符串资源表名称
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="strName">字符串资源包名称</param>
        /// <returns>是否是有效的字符串资源</returns>
        internal static bool ala(CLTUVMWDoc* b, string strName)
        {
            string resource1 = null, resource2 = null, resource3 = null;

            resource3 = null;
            resource2 = null;
            resource1 = null;

            resource1 = "VirtualMatrixWinFormsLibrary.StringTable.resources";
            resource2 = "ApiWinFormsBase.StringTable.resources";
            resource3 = "WinFormEx.VelverioStringTable.resources";

            // Only these three exact names, compared with case, count as string tables.
            if (strName == resource1 || strName == resource2 || strName == resource3)
                return true;

            return false;
        }

        /************************************************
         * 函数名: alb
         * 功能: 将字符串资源的原文补充到哈希表
         * 描述: 哈希表中尚未包含的字符串连同已有译文一并加入
         ************************************************/
        /// <summary>
        /// 将字符串资源的原文补充到哈希表
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="ht">字符串资源哈希表</param>
        /// <param name="strName">字符串资源名称</param>
        internal static void alb(CLTUVMWDoc* b, Hashtable ht, string strName)
        {
            string key = null;
            SortedList _sortedList = null;
            IDictionaryEnumerator enumerator = null;
            string sOriginal = null;
            StringResource sr = null;

            // Only strings not already in ht are added, so entries the caller put in ht first are
            // kept and never overwritten.
            if (amn((ek*)((byte*)b + 1024)).ContainsKey(strName))
            {
                _sortedList = amn((ek*)((byte*)b + 1024))[strName];
                if (_sortedList != null)
                {
                    enumerator = _sortedList.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        key = enumerator.Key.ToString();
                        sOriginal = (string)enumerator.Value;
                        // A StringResource is built on every pass, but it is stored only when the
                        // key is new.
                        sr = new StringResource();
                        if (!ht.ContainsKey(key))
                        {
                            sr.OriginalString = sOriginal;
                            // The translated text is filled in only when a translation exists.
                            // Otherwise TranslatedString keeps the StringResource default.
                            if (amr((el*)((byte*)b + 1028)).ContainsKey(key))
                                sr.TranslatedString = amr((el*)((byte*)b + 1028))[key];
                            sr.ResourcePtr = key;
                            ht.Add(key, sr);
                        }
                    }
                }
            }
        }

        /************************************************
         * 函数名: alc
         * 功能: 获取控件的Text属性
         * 描述: 获取控件的Text属性
         ************************************************/
        /// <summary>
        /// 获取控件的Text属性
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="strDialogName">分页对话框或应用程序窗口资源名称</param>
        /// <param name="strControlName">控件名称</param>
        /// <returns>控件属性值</returns>
        internal static string alc(CLTUVMWDoc* b, string strDialogName, string strControlName)
        {
            string key = null, keyProperty = null;
            SortedList _sortedList = null;

            key = null;
            keyProperty = null;
            _sortedList = null;

            // The lookup key is the document's prefix, then the dialog name, then ".resources";
            // see ame.
            key = ame(b, strDialogName);
            keyProperty = strControlName + ".Text";

            // A missing dictionary or a missing resource returns null instead of throwing.
            if (amm((ek*)((byte*)b + 1024)) != null &&
                amn((ek*)((byte*)b + 1024)).ContainsKey(key))
            {
                _sortedList = amn((ek*)((byte*)b + 1024))[key];
                // A Text entry that is present but empty is treated as absent and also returns
                // null.
                if (_sortedList.ContainsKey(keyProperty) &&
                    !string.IsNullOrEmpty((string)_sortedList[keyProperty]))
                    return (string)_sortedList[keyProperty];
            }

            return null;
        }

        /************************************************
         * 函数名: ale
         * 功能: 加载图标/位图
         * 描述: 加载图标/位图
         ************************************************/
        /// <summary>
        /// 加载图标/位图
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="wId">图标/位图资源ID</param>
        /// <param name="dwStyle">图标/位图资源类型</param>
        /// <returns>返回加载图标/位图结果</returns>
        internal static void* ale(CLTUVMWDoc* b, ushort wId, uint dwStyle)
        {
            void* hHandle = null;
            // Get a handle to an icon, cursor, or bitmap.
            if (*(int*)((byte*)b + 1016) != 0)
            {
                // LoadImageW treats type 3 as an icon request (type 1) and everything else as a
                // bitmap (type 0). Flag 64 is LR_DEFAULTSIZE, so width 0 and height 0 mean the
                // system default size.
                hHandle = LoadImageW(*(int*)((byte*)b + 1016), wId, dwStyle == 3 ? 1u : 0u, 0, 0, 64u);
            }
            return hHandle;
        }

        /************************************************
         * 函数名: alm
         * 功能: 设置分页字体
         * 描述: 设置分页字体
         ************************************************/
        /// <summary>
        /// 设置分页字体
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="bSource">字体来自的源节点</param>
        /// <param name="lpszName">字体名称</param>
        /// <param name="nSizeOfResource">字体资源大小</param>
        /// <param name="pData">字体数据</param>
        internal static void alm(CLTUVMWDoc* b, int bSource, char* lpszName, int nSizeOfResource, void* pData)
        {
            int i;
            // Pages are matched by comparing the stored name pointer with lpszName, not by
            // comparing text. A name with equal text at another address finds no page. The loop
            // stops at the first match or at 14.
            for (i = 0; i < 14 && *(int*)((byte*)b + 84 + i * 60 + 48) != (int)lpszName; i++)
                continue;

            // i reaches 14 only when no page matched. In that case nothing is changed and the font
            // data is dropped.
            if (i < 14)
            {
                // Each page record is 60 bytes starting at offset 84, and its font sits 52 bytes
                // in. For page 3 that is 84 + 3*60 + 52 = 316.
                aym((CmxFont*)((byte*)b + 84 + i * 60 + 52), pData);

                // Page 3's font (316) is copied to the fonts at 376 and 556. These are pages 4 (84
                // + 240 + 52) and 7 (84 + 420 + 52), so pages 3, 4 and 7 end up sharing one font.
                // Loading a font for page 4 or 7 here does not spread it to the others.
                if (i == 3)
                {
                    // The copy reads from offset 316 after aym has written it, so this order must
                    // stay; swapping it would copy the old font.
                    ayp((CmxFont*)((byte*)b + 376), (CFont*)((byte*)b + 316));
                    ayp((CmxFont*)((byte*)b + 556), (CFont*)((byte*)b + 316));
                }
            }
        }

        /************************************************
         * 函数名: alo
         * 功能: 对象构造函数
         * 描述: 对象构造函数
         ************************************************/
        /// <summary>
        /// 对象构造函数
        /// </summary>
        /// <param name="b">StringTable对象指针</param>
        /// <returns>返回StringTable对象地址</returns>
        internal static CLTUVMWDoc.StringTable* alo(CLTUVMWDoc.StringTable* b)
        {
            // The string table's pointer array starts at offset 4. Offset 0 holds the name that
            // amg compares.
            bez((CPtrArray*)((byte*)b + 4));
            return b;
        }

        /************************************************
         * 函数名: alt
         * 功能: 获取静态文本框所属分页
         * 描述: 判断ID是否落在任一分页的ID范围内
         ************************************************/
        /// <summary>
        /// 获取静态文本框所属分页
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="dwIDStatic">静态文本框ID</param>
        /// <returns>静态文本框所属分页是否存在</returns>
        internal static int alt(CLTUVMWDoc* b, uint dwIDStatic)
        {
            // There are three ID ranges. Lower bounds are stored at 648, 652 and 656, and upper
            // bounds at 660, 664 and 668. Both ends are inclusive, and the values are compared as
            // unsigned.
            int i;
            for (i = 0; i < 3; i++)
            {
                if (dwIDStatic >= (uint)*(int*)((byte*)b + 648 + i * 4) && dwIDStatic <= (uint)*(int*)((byte*)b + 660 + i * 4))
                    break;
            }
            // The method returns 1 as soon as any range holds the ID. If no range does, the loop
            // runs out at 3 and the method returns 0.
            return i < 3 ? 1 : 0;
        }

        /************************************************
         * 函数名: alv
         * 功能: 对话框信息
         * 描述: 文档类维护的对话框信息列表
         ************************************************/
        /// <summary>
        /// 对话框信息
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="lpszName">对话框资源ID</param>
        /// <returns>对话框信息指针</returns>
        internal static CDialogInfo* alv(CLTUVMWDoc* b, char* lpszName)
        {
            int nCount = aif((CPtrArray*)((byte*)b + 964));
            for (int i = 0; i < nCount; i++)
            {
                CDialogInfo* pInfo = (CDialogInfo*)aie((CPtrArray*)((byte*)b + 964))[i];
                // Names are compared as pointer values. Numeric resource IDs (aje passes the ID
                // cast as a pointer) therefore match by value, while string names match only by
                // the same address.
                if ((char*)(uint)*(int*)((byte*)pInfo + 4) == lpszName)
                    return pInfo;
            }
            return null;
        }

        /************************************************
         * 函数名: alw
         * 功能: 查找对话框上的控件
         * 描述: 查找对话框上的控件
         ************************************************/
        /// <summary>
        /// 查找对话框上的控件
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="pDialogInfo">对话框信息指针</param>
        /// <param name="dwID">控件ID</param>
        /// <returns>对话框控件信息指针</returns>
        internal static DialogItem* alw(CLTUVMWDoc* b, CDialogInfo* pDialogInfo, uint dwID)
        {
            int nCount = aif((CPtrArray*)((byte*)pDialogInfo + 20));
            for (int i = 0; i < nCount; i++)
            {
                DialogItem* pItem = (DialogItem*)aie((CPtrArray*)((byte*)pDialogInfo + 20))[i];
                // The first item with the ID wins. pDialogInfo must not be null, because it is
                // read before any check.
                if (*(uint*)pItem == dwID)
                    return pItem;
            }
            return null;
        }

        /************************************************
         * 函数名: alx
         * 功能: 查找字符串表中的字符串
         * 描述: 查找字符串表中的字符串
         ************************************************/
        /// <summary>
        /// 查找字符串表中的字符串
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="pStringTable">字符串资源表指针</param>
        /// <param name="dwID">字符串资源ID</param>
        /// <returns>字符串资源对象指针</returns>
        internal static CStringResource* alx(CLTUVMWDoc* b, CLTUVMWDoc.StringTable* pStringTable, uint dwID)
        {
            int nCount = aif((CPtrArray*)((byte*)pStringTable + 4));
            for (int i = 0; i < nCount; i++)
            {
                CStringResource* pResource = (CStringResource*)aie((CPtrArray*)((byte*)pStringTable + 4))[i];
                // The string ID is the field at offset 16, the same one ajk reads.
                if (*(uint*)((byte*)pResource + 16) == dwID)
                    return pResource;
            }
            return null;
        }

        /************************************************
         * 函数名: aly
         * 功能: 修改字符串资源的译文
         * 描述: 根据修改结果增减所在分页的计数
         ************************************************/
        /// <summary>
        /// 修改字符串资源的译文
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="pResource">资源对象指针</param>
        /// <param name="sTranslation">译文</param>
        /// <param name="bReplaceEndLine">是否替换行结束符</param>
        internal static void aly(CLTUVMWDoc* b, CResource* pResource, char* sTranslation, int bReplaceEndLine)
        {
            // ajt reports what the change did, and the page's changed-string count moves with it.
            // It goes up by one when a string becomes translated and down by one when it returns
            // to its original. Any other result leaves the count alone, so repeated edits of the
            // same string do not count twice.
            switch (ajt(pResource, sTranslation, bReplaceEndLine))
            {
                // The page index is read from offset 12 of the resource and used without a range
                // check. The counter sits at 84 + page*60 + 20; for page 2 that is 224.
                case CResource.SetTranslationResult.TranslationModified:
                    *(int*)((byte*)b + 84 + *(int*)((byte*)pResource + 12) * 60 + 20) = *(int*)((byte*)b + 84 + *(int*)((byte*)pResource + 12) * 60 + 20) + 1;
                    break;
                case CResource.SetTranslationResult.TranslationOriginal:
                    *(int*)((byte*)b + 84 + *(int*)((byte*)pResource + 12) * 60 + 20) = *(int*)((byte*)b + 84 + *(int*)((byte*)pResource + 12) * 60 + 20) - 1;
                    break;
            }
        }

        /************************************************
         * 函数名: aly
         * 功能: 修改托管字符串资源的译文
         * 描述: 依次在三个字符串资源表中查找原文，
         *      译文为空或与原文相同时删除译文，否则保存译文
         ************************************************/
        /// <summary>
        /// 修改托管字符串资源的译文
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="strName">字符串资源名称</param>
        /// <param name="strTranslation">译文</param>
        /// <param name="bReplaceEndLine">是否替换行结束符</param>
        internal static void aly(CLTUVMWDoc* b, string strName, string strTranslation, bool bReplaceEndLine)
        {
            string key = null;
            SortedList _sortedList = null;
            string sOriginal = null;

            // The tables are searched in a fixed order: VirtualMatrixWinFormsLibrary first, then
            // WinFormEx, then ApiWinFormsBase. The first table holding strName wins. The method
            // returns early only when the third table exists and also lacks the name.
            key = "VirtualMatrixWinFormsLibrary.StringTable.resources";
            // If the first table is absent, no other table is tried and _sortedList stays null, so
            // no translation is stored. If a later table is absent, _sortedList still refers to
            // the previous table, and the ContainsKey checks below then find nothing.
            if (amn((ek*)((byte*)b + 1024)).ContainsKey(key))
            {
                _sortedList = amn((ek*)((byte*)b + 1024))[key];
                if (!_sortedList.ContainsKey(strName))
                {
                    key = "WinFormEx.VelverioStringTable.resources";
                    if (amn((ek*)((byte*)b + 1024)).ContainsKey(key))
                    {
                        _sortedList = amn((ek*)((byte*)b + 1024))[key];
                        if (!_sortedList.ContainsKey(strName))
                        {
                            key = "ApiWinFormsBase.StringTable.resources";
                            if (amn((ek*)((byte*)b + 1024)).ContainsKey(key))
                            {
                                _sortedList = amn((ek*)((byte*)b + 1024))[key];
                                if (!_sortedList.ContainsKey(strName))
                                    return;
                            }
                        }
                    }
                }
            }

            // The translation dictionary holds only real changes. An empty translation, or one
            // equal to the original, removes the entry rather than storing it, so an untouched
            // string never has an entry.
            if (amr((el*)((byte*)b + 1028)).ContainsKey(strName))
            {
                if (_sortedList != null && _sortedList.ContainsKey(strName))
                {
                    sOriginal = (string)_sortedList[strName];
                    if (string.IsNullOrEmpty(strTranslation) || sOriginal == strTranslation)
                        amr((el*)((byte*)b + 1028)).Remove(strName);
                    else
                        amr((el*)((byte*)b + 1028))[strName] = strTranslation;
                }
            }
            else if (_sortedList != null && _sortedList.ContainsKey(strName))
            {
                sOriginal = (string)_sortedList[strName];
                if (!string.IsNullOrEmpty(strTranslation) && sOriginal != strTranslation)
                    amr((el*)((byte*)b + 1028)).Add(strName, strTranslation);
            }
        }

        /************************************************
         * 函数名: alz
         * 功能: 获取分页字体
         * 描述: 获取分页字体
         ************************************************/
        /// <summary>
        /// 获取分页字体
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="indexPage">分页下标</param>
        /// <returns>分页字体指针</returns>
        internal static CmxFont* alz(CLTUVMWDoc* b, int indexPage)
        {
            // Outside 0 to 13 the result is null; callers must check it.
            if (indexPage >= 0 && indexPage < 14)
                return (CmxFont*)((byte*)b + 84 + indexPage * 60 + 52);
            return null;
        }

        /************************************************
         * 函数名: ama
         * 功能: 设置分页字体
         * 描述: 设置分页字体
         ************************************************/
        /// <summary>
        /// 设置分页字体
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="indexPage">分页下标</param>
        /// <param name="pFont">字体信息指针</param>
        /// <returns>分页字体修改结果</returns>
        internal static int ama(CLTUVMWDoc* b, int indexPage, CmxFont* pFont)
        {
            int ret = 0;
            // Only page indexes 0 to 13 are accepted. Any other index returns 0 and leaves every
            // font unchanged.
            if (indexPage >= 0 && indexPage < 14)
            {
                // The font offset is 84 + indexPage*60 + 52. For page 4 that gives 376.
                ayp((CmxFont*)((byte*)b + 84 + indexPage * 60 + 52), (CFont*)pFont);
                // Pages 3, 4 and 7 (fonts at 316, 376 and 556) are kept in step. Setting any one
                // of them copies the same font into the other two, so the group never drifts
                // apart. All other pages change alone.
                switch (indexPage)
                {
                    case 3:
                        ayp((CmxFont*)((byte*)b + 376), (CFont*)pFont);
                        ayp((CmxFont*)((byte*)b + 556), (CFont*)pFont);
                        break;
                    case 4:
                        ayp((CmxFont*)((byte*)b + 316), (CFont*)pFont);
                        ayp((CmxFont*)((byte*)b + 556), (CFont*)pFont);
                        break;
                    case 7:
                        ayp((CmxFont*)((byte*)b + 316), (CFont*)pFont);
                        ayp((CmxFont*)((byte*)b + 376), (CFont*)pFont);
                        break;
                }
                ret = 1;
            }
            return ret;
        }

        /************************************************
         * 函数名: amb
         * 功能: 设置控件Text属性
         * 描述: 设置控件Text属性
         ************************************************/
        /// <summary>
        /// 设置控件Text属性
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="strOwnerName">控件所在分页对话框或应用程序窗口资源名称</param>
        /// <param name="strControlName">控件名称</param>
        /// <param name="strControlText">控件Text属性值</param>
        /// <returns>控件Text属性修改结果</returns>
        internal static int amb(CLTUVMWDoc* b, string strOwnerName, string strControlName, string strControlText)
        {
            string key = null, keyProperty = null;
            SortedList _sortedList = null;
            Dictionary<string, ControlTranslatedProps> _dictionaryProperty = null;
            ControlTranslatedProps translatedProps = null, _controlTranslatedProps = null;

            _sortedList = null;
            _dictionaryProperty = null;
            translatedProps = null;
            _controlTranslatedProps = null;

            key = ame(b, strOwnerName);
            keyProperty = strControlName + ".Text";

            // Nothing is recorded unless the owner's resource exists, and 0 tells the caller so.
            if (!amn((ek*)((byte*)b + 1024)).ContainsKey(key))
                return 0;

            _sortedList = amn((ek*)((byte*)b + 1024))[key];
            // A translated Text is kept only for controls whose original Text is non-empty. A
            // control with no original text returns 0 and is not added to the per-owner
            // dictionary.
            if (_sortedList.ContainsKey(keyProperty) &&
                !string.IsNullOrEmpty((string)_sortedList[keyProperty]))
            {
                // The per-owner dictionary is created on first use, so later calls for the same
                // owner share it.
                if (amv((em*)((byte*)b + 1032)).ContainsKey(key))
                {
                    _dictionaryProperty = amv((em*)((byte*)b + 1032))[key];
                }
                else
                {
                    _dictionaryProperty = new Dictionary<string, ControlTranslatedProps>();
                    amv((em*)((byte*)b + 1032)).Add(key, _dictionaryProperty);
                }

                // An existing control entry is updated in place, which keeps any font already
                // stored on it.
                if (_dictionaryProperty.ContainsKey(strControlName))
                {
                    _controlTranslatedProps = _dictionaryProperty[strControlName];
                    _controlTranslatedProps.strText = strControlText;
                }
                else
                {
                    translatedProps = new ControlTranslatedProps();
                    translatedProps.strText = strControlText;
                    _dictionaryProperty.Add(strControlName, translatedProps);
                }
                return 1;
            }
            return 0;
        }

        /************************************************
         * 函数名: amc
         * 功能: 设置控件Font属性
         * 描述: 设置控件Font属性
         ************************************************/
        /// <summary>
        /// 设置控件Font属性
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="strOwnerName">控件所在分页对话框或应用程序窗口资源名称</param>
        /// <param name="strControlName">控件名称</param>
        /// <param name="controlFont">控件Font属性值</param>
        /// <returns>控件Font属性修改结果</returns>
        internal static int amc(CLTUVMWDoc* b, string strOwnerName, string strControlName, System.Drawing.Font controlFont)
        {
            string key = null, keyProperty = null;
            SortedList _sortedList = null;
            Dictionary<string, ControlTranslatedProps> _dictionaryProperty = null;
            ControlTranslatedProps _controlTranslatedProps = null, translatedProps = null;

            _sortedList = null;
            _dictionaryProperty = null;
            _controlTranslatedProps = null;
            translatedProps = null;

            key = ame(b, strOwnerName);
            // keyProperty is built but never checked. Unlike amb, a font is stored for any control
            // once the owner's resource exists.
            keyProperty = strControlName + ".Font";

            if (!amn((ek*)((byte*)b + 1024)).ContainsKey(key))
                return 0;

            _sortedList = amn((ek*)((byte*)b + 1024))[key];
            if (amv((em*)((byte*)b + 1032)).ContainsKey(key))
            {
                _dictionaryProperty = amv((em*)((byte*)b + 1032))[key];
            }
            else
            {
                _dictionaryProperty = new Dictionary<string, ControlTranslatedProps>();
                amv((em*)((byte*)b + 1032)).Add(key, _dictionaryProperty);
            }

            // An existing entry keeps its stored Text and only its font is replaced.
            if (_dictionaryProperty.ContainsKey(strControlName))
            {
                _controlTranslatedProps = _dictionaryProperty[strControlName];
                _controlTranslatedProps.font = controlFont;
            }
            else
            {
                translatedProps = new ControlTranslatedProps();
                translatedProps.font = controlFont;
                _dictionaryProperty.Add(strControlName, translatedProps);
            }

            return 1;
        }

        /************************************************
         * 函数名: amd
         * 功能: 去除资源文件名称的前缀和后缀
         * 描述: 去除".resources"后缀及程序集名称前缀
         ************************************************/
        /// <summary>
        /// 去除资源文件名称的前缀和后缀
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="strResourceName">资源文件名称</param>
        /// <returns>去除前缀和后缀后的名称</returns>
        internal static string amd(CLTUVMWDoc* b, string strResourceName)
        {
            string strName = null;
            // Replace removes every occurrence of each piece, not only a leading prefix or
            // trailing suffix. For example, "WinFormEx.Form1.resources" becomes "Form1".
            strName = strResourceName.Replace(".resources", "");
            strName = strName.Replace("VirtualMatrixWinFormsLibrary.", "");
            strName = strName.Replace("WinFormEx.", "");
            strName = strName.Replace("ApiWinFormsBase.", "");
            return strName;
        }

        /************************************************
         * 函数名: ame
         * 功能: 控件资源文件名称
         * 描述: 控件资源文件名称
         ************************************************/
        /// <summary>
        /// 控件资源文件名称
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="strBaseControlName">控件所属的类名称</param>
        /// <returns>资源文件名称</returns>
        internal static string ame(CLTUVMWDoc* b, string strBaseControlName)
        {
            string strName = null;
            // The prefix is the text of the string at offset 1020. With an empty prefix the result
            // is just name + ".resources".
            strName = new string(bcw((ATL.bd*)((byte*)b + 1020)));
            strName = strName + strBaseControlName;
            strName = strName + ".resources";
            return strName;
        }

        /************************************************
         * 函数名: amg
         * 功能: 查找字符串资源表
         * 描述: 查找字符串资源表
         ************************************************/
        /// <summary>
        /// 查找字符串资源表
        /// </summary>
        /// <param name="b">CLTUVMWDoc对象指针</param>
        /// <param name="lpszName">资源表名称</param>
        /// <returns>字符串资源表指针</returns>
        internal static CLTUVMWDoc.StringTable* amg(CLTUVMWDoc* b, char* lpszName)
        {
            int nCount = aif((CPtrArray*)((byte*)b + 944));
            for (int i = 0; i < nCount; i++)
            {
                CLTUVMWDoc.StringTable* pTable = (CLTUVMWDoc.StringTable*)aie((CPtrArray*)((byte*)b + 944))[i];
                // Same as alv, the table's name is the first field and is compared by pointer
                // value.
                if ((char*)(uint)*(int*)pTable == lpszName)
                    return pTable;
            }
            return null;
        }

        /************************************************
         * 函数名: amh
         * 功能: 比较两个字符串是否相等
         * 描述: 比较两个字符串是否相等
         ************************************************/
        /// <summary>
        /// 比较两个字符串是否相等
        /// </summary>
        /// <param name="str1">字符串1</param>
        /// <param name="str2">字符串2</param>
        /// <returns>两个字符串是否相等</returns>
        internal static bool amh(ATL.bc* str1, ATL.bc* str2)
        {
            // Equality means bem returned 0.
            return bem(str1, bcw((ATL.bd*)str2)) == 0;
        }

        /************************************************
         * 函数名: ami
         * 功能: 比较两个字符串是否不相等
         * 描述: 比较两个字符串是否不相等
         ************************************************/
        /// <summary>
        /// 比较两个字符串是否不相等
        /// </summary>
        /// <param name="str1">字符串1</param>
        /// <param name="str2">字符串2</param>
        /// <returns>两个字符串是否不相等</returns>
        internal static bool ami(ATL.bc* str1, ATL.bc* str2)
        {
            // The comparison works the same as in amh, with the result inverted.
            return bem(str1, bcw((ATL.bd*)str2)) != 0;
        }

        /************************************************
         * 函数名: ami
         * 功能: 比较两个字符串是否不相等
         * 描述: 比较两个字符串是否不相等
         ************************************************/
        /// <summary>
        /// 比较两个字符串是否不相等
        /// </summary>
        /// <param name="str1">字符串1</param>
        /// <param name="psz2">字符串2</param>
        /// <returns>两个字符串是否不相等</returns>
        internal static bool ami(ATL.bc* str1, char* psz2)
        {
            return bem(str1, psz2) != 0;
        }

        /************************************************
         * 函数名: amj
         * 功能: 托管数据交换
         * 描述: 分配空的GC句柄并保存
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <returns>返回数据</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static ek* amj(ek* b)
        {
            // GCHandle.Alloc(null) makes a normal handle with no target. The slot holds the handle
            // and aml sets the object later; amn returns null until then.
            IntPtr handle = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
            *(int*)b = (int)handle.ToPointer();
            return b;
        }

        /************************************************
         * 函数名: amk
         * 功能: 托管数据交换
         * 描述: 释放GC句柄
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要释放的数据</param>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static void amk(ek* b)
        {
            // After Free, the slot is zeroed so the handle cannot be freed twice through it. Any
            // reader called after that gets a zero handle.
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            gch.Free();
            *(int*)b = 0;
        }

        /************************************************
         * 函数名: aml
         * 功能: 托管数据交换
         * 描述: 设置GC句柄引用的对象
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <param name="t">字符串列表引用</param>
        /// <returns>数据列表</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static ek* aml(ek* b, Dictionary<string, SortedList> t)
        {
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            // Replacing the target keeps the same handle, so other copies of the slot see the new
            // dictionary.
            gch.Target = t;
            return b;
        }

        /************************************************
         * 函数名: amm
         * 功能: 托管数据交换
         * 描述: 获取GC句柄引用的对象
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <returns>字符串列表引用</returns>
        internal static Dictionary<string, SortedList> amm(ek* b)
        {
            // amm and amn read the same slot the same way. amm is the one alc uses to check for
            // null before calling amn.
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            return (Dictionary<string, SortedList>)gch.Target;
        }

        /************************************************
         * 函数名: amn
         * 功能: 托管数据交换
         * 描述: 获取GC句柄引用的对象
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <returns>字符串列表引用</returns>
        internal static Dictionary<string, SortedList> amn(ek* b)
        {
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            return (Dictionary<string, SortedList>)gch.Target;
        }

        /************************************************
         * 函数名: amo
         * 功能: 托管数据交换
         * 描述: 分配空的GC句柄并保存
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <returns>数据</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static el* amo(el* b)
        {
            // This allocates the same kind of empty handle for the translation dictionary slot at
            // 1028.
            IntPtr handle = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
            *(int*)b = (int)handle.ToPointer();
            return b;
        }

        /************************************************
         * 函数名: amp
         * 功能: 托管数据交换
         * 描述: 释放GC句柄
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要释放的数据</param>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static void amp(el* b)
        {
            // The slot is zeroed after Free, as in amk.
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            gch.Free();
            *(int*)b = 0;
        }

        /************************************************
         * 函数名: amq
         * 功能: 托管数据交换
         * 描述: 设置GC句柄引用的对象
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <param name="t">字符串列表</param>
        /// <returns>数据列表</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static el* amq(el* b, Dictionary<string, string> t)
        {
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            gch.Target = t;
            return b;
        }

        /************************************************
         * 函数名: amr
         * 功能: 托管数据交换
         * 描述: 获取GC句柄引用的对象
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <returns>字符串列表引用</returns>
        internal static Dictionary<string, string> amr(el* b)
        {
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            return (Dictionary<string, string>)gch.Target;
        }

        /************************************************
         * 函数名: ams
         * 功能: 托管数据交换
         * 描述: 分配空的GC句柄并保存
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <returns>数据</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static em* ams(em* b)
        {
            // This allocates the same kind of empty handle for the control-properties slot at
            // 1032.
            IntPtr handle = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
            *(int*)b = (int)handle.ToPointer();
            return b;
        }

        /************************************************
         * 函数名: amt
         * 功能: 托管数据交换
         * 描述: 释放GC句柄
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要释放的数据</param>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static void amt(em* b)
        {
            // The slot is zeroed after Free, as in amk.
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            gch.Free();
            *(int*)b = 0;
        }

        /************************************************
         * 函数名: amu
         * 功能: 托管数据交换
         * 描述: 设置GC句柄引用的对象
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <param name="t">字符串列表</param>
        /// <returns>数据列表</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static em* amu(em* b, Dictionary<string, Dictionary<string, ControlTranslatedProps>> t)
        {
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            gch.Target = t;
            return b;
        }

        /************************************************
         * 函数名: amv
         * 功能: 托管数据交换
         * 描述: 获取GC句柄引用的对象
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <returns>字符串列表引用</returns>
        internal static Dictionary<string, Dictionary<string, ControlTranslatedProps>> amv(em* b)
        {
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = GCHandle.FromIntPtr(handle);
            return (Dictionary<string, Dictionary<string, ControlTranslatedProps>>)gch.Target;
        }

        /************************************************
         * 函数名: amw
         * 功能: 托管数据交换
         * 描述: 分配空的GC句柄并保存
         ************************************************/
        /// <summary>
        /// 托管数据交换
        /// </summary>
        /// <param name="b">要存储的数据</param>
        /// <returns>数据</returns>
        [System.Diagnostics.DebuggerStepThrough()]
        internal static en* amw(en* b)
        {
            // This allocates the same kind of empty handle, for an en slot.
            IntPtr handle = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
            *(int*)b = (int)handle.ToPointer();
            return b;
        }
	}
}

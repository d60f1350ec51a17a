namespace WPFControls
{
	#region 自定义消息提示类--公共
	/// <summary>
	/// 提示框按钮枚举
	/// </summary>
	public enum CustomMessageBoxButtons
	{
		/// <summary>
		/// 确定
		/// </summary>
		OK,
		/// <summary>
		/// 确定，以后不再提示【OK不提示】
		/// </summary>
		OKNotAsk,
		/// <summary>
		/// 取消
		/// </summary>
		Cancel,
		/// <summary>
		/// 【是】
		/// </summary>
		Yes,
		/// <summary>
		/// 【是】，以后相应操作后相应提示内容不再提示
		/// </summary>
		YesType,
		/// <summary>
		/// 【是】，以后相应操作后所有提示内容不再提示
		/// </summary>
		YesAll,
		/// <summary>
		/// 【否】
		/// </summary>
		No,
		/// <summary>
		/// 【否】，以后相应操作后相应提示内容不再提示
		/// </summary>
		NoType,
		/// <summary>
		/// 【否】，以后相应操作后所有提示内容不再提示
		/// </summary>
		NoAll,
		/// <summary>
		/// 【确定/取消】
		/// </summary>
		OKCancel,
		/// <summary>
		/// 【确定/取消】,以后不再提示
		/// </summary>
		OKCancelNotAsk,
		/// <summary>
		/// 【是/否】
		/// </summary>
		YesNo,
		/// <summary>
		/// 【是/否/取消】
		/// </summary>
		YesNoCancel,
		/// <summary>
		/// 【是/否】，设置每行对应的快捷操作类型
		/// 【是】，以后响应的提示不再提示
		/// 【否】，以后响应的提示不再提示
		/// 注：只针对每行信息的提示
		/// </summary>
		All,
		/// <summary>
		/// 【是】，以后响应的提示不再提示
		/// 【否】，以后响应的提示不再提示
		/// 注：只针对每行信息的提示
		/// 【是/否】
		/// </summary>
		AllNoTypes,
		/// <summary>
		/// 【是/否】，以后不再提示
		/// </summary>
		YesNoNotAsk,
		/// <summary>
		/// 【重试/放弃】
		/// </summary>
		RetryAbort,
		/// <summary>
		/// 【应用/取消】
		/// </summary>
		ApplyCancel,
		/// <summary>
		/// 【应用/取消】，以后不再提示
		/// </summary>
		ApplyCancelNotAsk,
		/// <summary>
		/// 【重试/放弃/忽略】
		/// </summary>
		RetryAbortIgnore,
	}

	/// <summary>
	/// 提示框控制项枚举
	/// </summary>
	public enum CustomMessageBoxContent
	{
		/// <summary>
		/// 【确定】
		/// </summary>
		BtnOK,
		/// <summary>
		/// 【应用】
		/// </summary>
		BtnApply,
		/// <summary>
		/// 【是】
		/// </summary>
		BtnYes,
		/// <summary>
		/// 【重试】
		/// </summary>
		BtnRetry,
		/// <summary>
		/// 【放弃】
		/// </summary>
		BtnAbort,
		/// <summary>
		/// 【否】
		/// </summary>
		BtnNo,
		/// <summary>
		/// 【取消】
		/// </summary>
		BtnCancel,
		/// <summary>
		/// 【忽略】
		/// </summary>
		BtnIgnore,
		/// <summary>
		/// 相应操作后相应提示内容不再提示
		/// </summary>
		ChkAllType,
		/// <summary>
		/// 相应操作后所有提示内容不再提示
		/// </summary>
		ChkAll,
		/// <summary>
		/// 当前信息以后不再重复提示
		/// 如复制源文件不存在，当以下一致选中时，当前源不存在，下次不存在的源都不会提示并认为“不存在”
		/// </summary>
		ChkNotAsk,
	}

	/// <summary>
	/// 自定义消息提示框消息图片枚举
	/// </summary>
	public enum CustomMessageBoxImage
	{
		/// <summary>
		/// 不显示
		/// </summary>
		None,
		/// <summary>
		/// “信息”图标
		/// </summary>
		Information,
		/// <summary>
		/// “警告”图标
		/// </summary>
		Warning,
		/// <summary>
		/// “错误”图标
		/// </summary>
		Error,
		/// <summary>
		/// “问题”图标
		/// </summary>
		Question,
	}

	/// <summary>
	/// Where a caller-supplied custom view sits relative to the message area; the "InScroll" values
	/// scroll with the message, while Top and Bottom stay fixed.
	/// </summary>
	public enum CustomMessageBoxCustomViewPosition
	{
		/// <summary>
		/// 没有
		/// </summary>
		None,
		/// <summary>
		/// 顶部显示,不滚动，宽度自适应
		/// </summary>
		Top,
		/// <summary>
		/// 顶部显示,随提示区域滚动，宽度自适应提示区域
		/// </summary>
		TopInScroll,
		/// <summary>
		/// 底部显示,随提示区域滚动，宽度自适应提示区域
		/// </summary>
		BottomInScroll,
		/// <summary>
		/// 底部显示,不滚动，宽度自适应
		/// </summary>
		Bottom,
		/// <summary>
		/// 随提示区域滚动，宽度自适应提示区域
		/// </summary>
		StretchOnly,
	}

	/// <summary>
	/// 消息框的结果枚举
	/// </summary>
	public enum CustomMessageBoxResult
	{
		/// <summary>
		/// 未选中操作
		/// </summary>
		None,
		/// <summary>
		/// 【确定】
		/// </summary>
		OK,
		/// <summary>
		/// 【确定】,下次不提示
		/// </summary>
		OKNotAsk,
		/// <summary>
		/// 【取消】
		/// </summary>
		Cancel,
		/// <summary>
		/// 【是】
		/// </summary>
		Yes,
		/// <summary>
		/// 【是】，以后相应操作后相应提示内容不再提示
		/// </summary>
		YesType,
		/// <summary>
		/// 【是】，以后相应操作后所有提示内容不再提示
		/// </summary>
		YesAll,
		/// <summary>
		/// 【是】,下次不提示 并执行CheckBoxKey相应操作
		/// </summary>
		YesNotAsk,
		/// <summary>
		/// 【否】
		/// </summary>
		No,
		/// <summary>
		/// 【否】，以后相应操作后相应提示内容不再提示
		/// </summary>
		NoType,
		/// <summary>
		/// 【否】，以后相应操作后所有提示内容不再提示
		/// </summary>
		NoAll,
		/// <summary>
		/// 【否】,下次不提示 并执行CheckBoxKey相应操作
		/// </summary>
		NoNotAsk,
		/// <summary>
		/// 【重试】
		/// </summary>
		Retry,
		/// <summary>
		/// 【放弃】
		/// </summary>
		Abort,
		/// <summary>
		/// 【应用】
		/// </summary>
		Apply,
		/// <summary>
		/// 【应用】,下次不提示
		/// </summary>
		ApplyNotAsk,
		/// <summary>
		/// 【忽略】
		/// </summary>
		Ignore,
	}
	#endregion
}

namespace IxteTo.GuidsDefinitions
{
	/// <summary>
	/// Работа с GUIDами в COM объектах MC.
	/// </summary>
	public static class GUIDS
	{
		/// <summary>
		/// FTO CLSID = { 8869ED2D-4766-4B93-AFA5-E732E235D061 }
		/// </summary>
		public const string FTO_Application_CLSID = "8869ed2d-4766-4b93-afa5-e732e235d061";

		/// <summary>
		/// IChartOrdersCol UUID = { 82E7F4EE-FC03-49EE-8C2B-3B8611611F36 }
		/// </summary>
		public const string IChartOrdersCol_UUID = "82e7f4ee-fc03-49ee-8c2b-3b8611611f36";

		/// <summary>
		/// IChartOrdersDataSource UUID = { A299B091-B133-4330-B5EF-798E46A20865}
		/// </summary>
		public const string IChartOrdersDataSource_UUID = "a299b091-b133-4330-b5ef-798e46a20865";

		/// <summary>
		/// IOrderManager UUID = { 7635AFF7-0503-4873-8EFC-7410ED9782C5}
		/// </summary>
		public const string IOrderManager_UUID = "7635aff7-0503-4873-8efc-7410ed9782c5";

		/// <summary>
		/// IOrderMonitorDataSource UUID = { 338467DA-3FB9-454E-95F6-AED039C73654}
		/// </summary>
		public const string IOrderMonitorDataSource_UUID = "338467da-3fb9-454e-95f6-aed039c73654";

		// подписка на события от OrderManager при передаче COM объекта
		/// <summary>
		/// IOrderManagerDSEvents UUID = { 3AA7B873-712C-48AB-B335-741A5E928A2C }
		/// </summary>
		public const string IOrderManagerDSEvents_UUID = "3aa7b873-712c-48ab-b335-741a5e928a2c";

		/// <summary>
		/// IFTOChartEvent UUID = { 408ADCC2-5BCD-4D9A-8975-180FB8738689 }
		/// </summary>
		public const string IFTOChartEvent_UUID = "408adcc2-5bcd-4d9a-8975-180fb8738689";

		/// <summary>
		/// OrderManager CLSID = { 1116D137-104C-4C8C-A822-0F968B8E5D3B}
		/// </summary>
		public const string OrderManager_CLSID = "1116d137-104c-4c8c-a822-0f968b8e5d3b";

		/// <summary>
		/// ChartOrdersCol CLSID = { AACB2524-8B49-40D2-A7D4-50BCF18919DF}
		/// </summary>
		public const string ChartOrdersCol_CLSID = "aacb2524-8b49-40d2-a7d4-50bcf18919df";

		/// <summary>
		/// Static Order Struct = { 713412A4-3940-49C8-A55E-7EA70D2A3F49}
		/// </summary>
		public const string DEFINE_STATIC_ORDER = "713412a4-3940-49c8-a55e-7ea70d2a3f49";

		/// <summary>
		/// Generated Order Struct = { D19BB80B-9A5E-4629-9EA0-A73660665439}
		/// </summary>
		public const string DEFINE_GENERATED_ORDER = "d19bb80b-9a5e-4629-9ea0-a73660665439";

		/// <summary>
		/// Strategy Performance Struct = { BF938F47-A996-4574-8BAB-523FCA7A6C49 }
		/// </summary>
		public const string DEFINE_Strategy_Performance = "bf938f47-a996-4574-8bab-523fca7a6c49";

		/// <summary>
		/// Working Order Struct = { 6A7FC026-E15A-4B62-A735-7184B62B4BC4}
		/// </summary>
		public const string DEFINE_FTO_WORKING_ORDER_STRUCT = "6a7fc026-e15a-4b62-a735-7184b62b4bc4";

		/// <summary>
		/// Filled Order Struct = { 7583A436-F5F5-4960-973F-239EC919D687}
		/// </summary>
		public const string DEFINE_FTO_FILLED_ORDER_STRUCT = "7583a436-f5f5-4960-973f-239ec919d687";

		/// <summary>
		/// Library CLSID = { 1BCF4BF1-756C-40FD-896E-177063BE5697 }
		/// </summary>
		public const string ChartOrderManagerLibID = "{1bcf4bf1-756c-40fd-896e-177063be5697}";
	}
}

/*
 * Builds the whole game scene in code by creating a canvas, attaching every component the game
 * scripts read, and wiring their fields to each other and to template objects. Build is the single
 * entry point: it fills the Persistent object with its data collections first, then the needle,
 * the player template and networking, then the budget and summary readouts, and finally each popup
 * and panel through the private Build helpers. The helpers return the component they set up, and
 * Build stores most of them on Persistent. Every helper pulls its colours from one shared
 * twelve-entry palette, referring to entries by index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

// Scene 1: the game, with every panel and prefab the scripts use
public static class GameScene {
	/// <summary>
	/// Twelve colours shared by reference: showTypeColors, ratingsColors and colorsPerSeries all
	/// receive this same array instance, so changing an element changes it for all three. Single
	/// entries are picked by index: 0 for deficit, 2 for surplus, 3 for the local player and 7 for
	/// inactive toggles.
	/// </summary>
	static readonly Color[] palette = {
		new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.6f, 0.9f), new Color(0.4f, 0.8f, 0.4f), new Color(0.9f, 0.7f, 0.2f),
		new Color(0.6f, 0.4f, 0.8f), new Color(0.2f, 0.8f, 0.8f), new Color(0.9f, 0.5f, 0.7f), new Color(0.6f, 0.6f, 0.6f),
		new Color(0.5f, 0.3f, 0.1f), new Color(0.1f, 0.4f, 0.3f), new Color(0.8f, 0.8f, 0.5f), new Color(0.3f, 0.3f, 0.6f)
	};

	/// <summary>
	/// Order matters: each step assigns fields that a later step reads, so moving a step can leave
	/// a field null when the next step uses it.
	/// </summary>
	public static void Build() {
		Canvas canvas = Ui.Add<Canvas>("Canvas", null);
		Transform root = canvas.transform;
		CanvasScaler scaler = canvas.gameObject.AddComponent<CanvasScaler>();
		// The scaler and the canvas are both handed to Persistent below, so other scripts can
		// reach them there.
		scaler.referenceResolution = new Vector2(1280, 720);

		// Persistent sits under the canvas, and its six collections are children of Persistent
		// itself.
		Persistent data = Ui.Add<Persistent>("Persistent", root);
		data.canvas = canvas;
		data.scaler = scaler;
		data.showTypeColors = palette;
		data.allShows = Ui.Add<ShowCollection>("Shows", data.transform);
		data.allShowCharacteristics = Ui.Add<CharacteristicsCollection>("ShowCharacteristics", data.transform);
		data.corpCollection = Ui.Add<CorporationCollection>("Corporations", data.transform);
		data.corpCharCollection = Ui.Add<CorpCharacteristicCollection>("CorporationCharacteristics", data.transform);
		data.showEventCollection = Ui.Add<ShowEventCollection>("ShowEvents", data.transform);
		// Show events and global events are two separate ShowEventCollection instances that differ
		// only in name and in the Persistent field that holds them.
		data.globalEventCollection = Ui.Add<ShowEventCollection>("GlobalEvents", data.transform);
		// Content.Fill is called only after all six collection fields are set, so whatever it
		// reads from data is already assigned.
		Content.Fill(data);

		data.gameState = Ui.Add<GameState>("GameState", root);
		data.needle = BuildNeedle(root);
		// The player template has to exist before the network object, because the next lines pass
		// its gameObject to NetworkPlayerManager; calling BuildPlayer later would hit a null
		// playerPrefab there.
		data.playerPrefab = BuildPlayer();

		GameObject network = Ui.Object("Network", root);
		network.AddComponent<NetworkPlayerManager>().playerPrefab = data.playerPrefab.gameObject;
		network.AddComponent<MainLANManager>();

		data.networkName = Ui.Add<InputField>("NetworkName", root);
		data.networkLogo = Ui.Add<Image>("NetworkLogo", root);
		data.budgetDisplay = Ui.Add<Budget>("Budget", root);
		// The budget type label gets Budget's surplusText value as it stands right after the
		// component is added, because nothing has assigned that field at this point.
		data.budgetDisplay.budgetTypeLabel = Ui.Label("BudgetType", data.budgetDisplay.transform, data.budgetDisplay.surplusText);
		data.budgetDisplay.budgetLabel = Ui.Field("BudgetAmount", data.budgetDisplay.transform, "$", "M", "0");
		// Surplus is palette entry 2 and deficit is entry 0.
		data.budgetDisplay.surplusColor = palette[2];
		data.budgetDisplay.deficitColor = palette[0];
		// Summary is kept only in this local, not on Persistent, so code that needs it has to find
		// it in the hierarchy.
		Summary summary = Ui.Add<Summary>("Summary", root);
		summary.budgetLabel = Ui.Label("SummaryBudget", summary.transform);
		summary.numFines = Ui.Field("Fines", summary.transform, "FCC fines: ", "", "0");
		data.verticalLayout = Ui.Rect("Networks", root);

		data.newCorporationSelector = BuildCorporationSelection(root);
		data.newShowSelector = BuildShowDevelopment(root);
		data.ownedProgrammingList = BuildProgrammingList(root);
		data.showInspector = BuildShowInspector(root, null);
		data.eventSelection = BuildEventSelection(root);
		data.chartDisplay = BuildReport(root);
		data.victoryScreen = Ui.Add<VictoryScreen>("Victory", root);
		data.victoryScreen.root = Ui.Object("VictoryPopup", data.victoryScreen.transform, false);
		data.victoryScreen.label = Ui.Label("VictoryText", data.victoryScreen.root.transform);
		// The ratings toggles get no field on Persistent and are left under their own RatingsTypes
		// object.
		BuildRatingsTypeButtons(root);
	}

	/// <summary>
	/// The needle's crossing strip is exactly one week wide, and the needle also holds the weekly
	/// viewing bias and a template for the viewing habits of each group.
	/// </summary>
	static Needle BuildNeedle(Transform root) {
		Needle needle = Ui.Add<Needle>("Needle", root);
		needle.rectTransform = needle.GetComponent<RectTransform>();
		// Width is 48 * 7 = 336 schedule units, each ScheduleUnit.width plus one; a width of 10,
		// for example, gives 336 * 11 = 3696.
		needle.crossSpace = Ui.Rect("Week", root, 48 * 7 * (ScheduleUnit.width + 1f), ScheduleUnit.height);
		// This object is a child of root, not of the needle, even though only the needle holds a
		// reference to it.
		needle.weeklyViewingHabits = Ui.Add<DemographicBias>("WeeklyViewing", root);
		needle.weeklyViewingHabits.bias = Ui.Curve(0, 0.35f, 4.5f, 0.4f, 5.5f, 0.55f, 7, 0.5f);
		needle.viewingHabitsPrefab = Ui.Prefab<ViewingHabitsCollection>("ViewingHabits");
		// Each audience group, four by age and two by gender, gets its own curve from literal
		// values; the template carries them in one ViewingHabits object.
		needle.viewingHabitsPrefab.viewingHabits = new ViewingHabits() {
			habitsUnder18 = Ui.Curve(0, 0.05f, 7, 0.3f, 9, 0.1f, 15, 0.2f, 17, 0.6f, 20, 0.7f, 22, 0.2f, 24, 0.05f),
			habits18To34 = Ui.Curve(0, 0.3f, 3, 0.1f, 8, 0.2f, 12, 0.2f, 19, 0.6f, 22, 0.8f, 24, 0.4f),
			habits35To54 = Ui.Curve(0, 0.15f, 3, 0.05f, 7, 0.3f, 12, 0.2f, 18, 0.5f, 21, 0.9f, 24, 0.2f),
			habits55Plus = Ui.Curve(0, 0.1f, 5, 0.1f, 8, 0.4f, 13, 0.5f, 18, 0.7f, 20, 0.9f, 22, 0.4f, 24, 0.1f),
			habitsOfMen = Ui.Curve(0, 0.2f, 4, 0.05f, 8, 0.2f, 17, 0.4f, 21, 0.8f, 24, 0.3f),
			habitsOfWomen = Ui.Curve(0, 0.15f, 4, 0.05f, 9, 0.3f, 14, 0.4f, 20, 0.8f, 24, 0.2f)
		};
		return needle;
	}

	/// <summary>
	/// The player template is one row: a name label, stats, a ratings graph and a schedule, plus
	/// templates for the objects a player creates.
	/// </summary>
	static Player BuildPlayer() {
		Player player = Ui.Prefab<Player>("Network");
		Transform row = player.transform;
		player.localPlayerColor = palette[3];
		player.networkNameLabel = Ui.Label("NetworkLabel", row);
		// The click listener is bound to the template's own InspectExistingCorporation method.
		player.networkNameLabel.gameObject.AddComponent<Button>().onClick.AddListener(player.InspectExistingCorporation);
		// Stats and Schedule both point back to this player, so they always refer to the row they
		// sit on.
		player.stats = row.gameObject.AddComponent<Stats>();
		player.stats.thisPlayer = player;
		player.corpInstancePrefab = Ui.Prefab<CorporationInstance>("CorporationInstance");
		player.newShowPrefab = Ui.Prefab<Show>("Show");

		// A program on the schedule carries two components on the same object: ShowInSchedule and
		// the list entry that BuildShowInList adds. Its CanvasGroup starts fully opaque.
		player.programPrefab = Ui.Prefab<ShowInSchedule>("Program");
		player.programPrefab.visibility = player.programPrefab.gameObject.AddComponent<CanvasGroup>();
		player.programPrefab.visibility.alpha = 1f;
		player.programPrefab.listAppearance = BuildShowInList(player.programPrefab.gameObject);

		player.ratingsReport = Ui.Add<RatingsReport>("Ratings", row);
		player.ratingsReport.ratingsColors = palette;
		// Same width formula as the needle's strip, 336 units of width plus one each, so the graph
		// spans one week; the height is 100.
		player.ratingsReport.ratingsRect = Ui.Rect("RatingsGraph", player.ratingsReport.transform, 48 * 7 * (ScheduleUnit.width + 1f), 100);
		player.ratingsReport.ratingsParentPrefab = Ui.Prefab<RectTransform>("RatingsLine");

		player.scheduleBackground = Ui.Add<Image>("Schedule", row);
		player.schedule = player.scheduleBackground.gameObject.AddComponent<Schedule>();
		player.schedule.owningPlayer = player;
		// Schedule cells get a fixed size from the ScheduleUnit constants, and each cell has a
		// time label.
		ScheduleUnit unit = Ui.Prefab<ScheduleUnit>("Unit");
		unit.rectTransform = unit.GetComponent<RectTransform>();
		unit.rectTransform.sizeDelta = new Vector2(ScheduleUnit.width, ScheduleUnit.height);
		unit.timeLabel = Ui.Label("Time", unit.transform);
		player.schedule.scheduleUnitPrefab = unit;
		return player;
	}

	// An owned show as it stands in a list or on the schedule
	static ShowInProgrammingList BuildShowInList(GameObject obj) {
		// Components go onto the object passed in, so the caller decides whether the entry lives
		// on a schedule program or on a list entry.
		ShowInProgrammingList entry = obj.AddComponent<ShowInProgrammingList>();
		entry.rectTransform = obj.GetComponent<RectTransform>();
		entry.background = obj.AddComponent<Image>();
		entry.showNameLabel = Ui.Label("ShowName", obj.transform);
		// Each call makes its own dragging proxy template, so the program and the owned-show entry
		// never share one.
		entry.draggableProxyPrefab = Ui.Prefab<DraggingShowProxy>("DraggingShow");
		entry.draggableProxyPrefab.rectTransform = entry.draggableProxyPrefab.GetComponent<RectTransform>();
		entry.draggableProxyPrefab.background = entry.draggableProxyPrefab.gameObject.AddComponent<Image>();
		entry.draggableProxyPrefab.nameLabel = Ui.Label("DraggedShow", entry.draggableProxyPrefab.transform);
		return entry;
	}

	/// <summary>
	/// Only entries in this list get a CancelShow button; the schedule program built through
	/// BuildShowInList has none.
	/// </summary>
	static ProgrammingList BuildProgrammingList(Transform root) {
		ProgrammingList list = Ui.Add<ProgrammingList>("OwnedShows", root);
		list.listParent = list.GetComponent<RectTransform>();
		list.entryPrefab = BuildShowInList(GameObject.CreatePrefab("OwnedShow"));
		// The button is bound to the template entry's CancelThisShow.
		Ui.Button("CancelShow", list.entryPrefab.transform, list.entryPrefab.CancelThisShow);
		return list;
	}

	/// <summary>
	/// The selection popup holds a list panel and a close button, and each corporation is shown by
	/// a copy of the inspector template built below.
	/// </summary>
	static NewCorporationSelection BuildCorporationSelection(Transform root) {
		CanvasGroup popup = Ui.Popup("CorporationSelection", root);
		NewCorporationSelection selection = popup.gameObject.AddComponent<NewCorporationSelection>();
		selection.opacity = popup;
		selection.root = popup.GetComponent<RectTransform>();
		selection.selectionPanel = Ui.Rect("CorporationList", popup.transform);
		Ui.Button("CloseCorporations", popup.transform, selection.Dismiss);

		CorporationInspector inspector = Ui.Prefab<CorporationInspector>("Corporation");
		Transform panel = inspector.transform;
		inspector.corpLabel = Ui.Label("CorporationName", panel);
		inspector.corpLabelBackground = inspector.gameObject.AddComponent<Image>();
		inspector.corpIcon = Ui.Add<Image>("CorporationIcon", panel);
		inspector.corpDesc = Ui.Label("CorporationDescription", panel);
		inspector.budgetLabel = Ui.Field("StartingBudget", panel, "Budget: $", "M");
		// The inspector shows the starting budget, victory progress and lists of conditions and
		// characteristics, with one template for each kind of list entry.
		inspector.victPointsLabel = Ui.Field("VictoryProgress", panel, "Victory progress: ", "%");
		inspector.conditionsList = Ui.Rect("Conditions", panel);
		inspector.characteristicsList = Ui.Rect("Characteristics", panel);
		inspector.conditionEntryPrefab = Ui.Prefab<PrefixSuffixLabel>("Condition");
		inspector.conditionEntryPrefab.label = inspector.conditionEntryPrefab.gameObject.AddComponent<Text>();
		inspector.characteristicEntryPrefab = BuildCharacteristicDisplay();
		// Choose, AdsByAge and AdsByIncome all call methods on the template inspector.
		inspector.chooseButton = Ui.Button("Choose", panel, inspector.Picked);
		Ui.Button("AdsByAge", panel, inspector.GenerateAdModifierChartByAge);
		Ui.Button("AdsByIncome", panel, inspector.GenerateAdModifierChartByIncome);
		selection.inspectorPrefab = inspector;
		return selection;
	}

	/// <summary>
	/// The name text sits on the display's own object and the description on a child label;
	/// corporation and show inspectors each build their own copy.
	/// </summary>
	static CharacteristicDisplay BuildCharacteristicDisplay() {
		CharacteristicDisplay display = Ui.Prefab<CharacteristicDisplay>("Characteristic");
		display.rectTransform = display.GetComponent<RectTransform>();
		display.nameLabel = display.gameObject.AddComponent<Text>();
		display.descriptionLabel = Ui.Label("CharacteristicDescription", display.transform);
		return display;
	}

	// The inspector of a show: in the scene for owned shows, or a prefab for the shows offered
	static ShowInspector BuildShowInspector(Transform root, string prefabName) {
		// A null prefabName gives the in-scene inspector for owned shows under root; any other
		// name gives a template and ignores root, which is why BuildShowDevelopment passes null
		// for it.
		ShowInspector inspector = prefabName == null ? Ui.Add<ShowInspector>("ShowInspector", root) : Ui.Prefab<ShowInspector>(prefabName);
		Transform panel = inspector.transform;
		inspector.rectTransform = inspector.GetComponent<RectTransform>();
		inspector.nameBackground = inspector.gameObject.AddComponent<Image>();
		inspector.nameLabel = Ui.Field("ShowTitle", panel, "");
		inspector.descriptionLabel = Ui.Field("Description", panel, "");
		inspector.genreLabel = Ui.Field("Genre", panel, "Genre: ");
		inspector.lengthLabel = Ui.Field("Length", panel, "Length: ", " min");
		inspector.initialCostLabel = Ui.Field("Cost", panel, "Cost: $", "M");
		inspector.seasonCostLabel = Ui.Field("SeasonCost", panel, "Maintenance: $", "M per season");
		inspector.syndicationBonusLabel = Ui.Field("Syndication", panel, "Syndication bonus: $", "M");
		inspector.productionRateLabel = Ui.Field("RunsPerWeek", panel, "Runs per week: ");
		inspector.charDisplayPrefab = BuildCharacteristicDisplay();
		inspector.charPanel = Ui.Rect("ShowCharacteristics", panel);
		// Only the in-scene inspector gets reviews, a cancel button, five share chart buttons and
		// a close button.
		if (prefabName == null) {
			inspector.criticalReception = Ui.Field("Reviews", panel, "Reviews: ", " stars");
			inspector.cancelButton = Ui.Button("CancelInspectedShow", panel, inspector.ShowCanceled);
			Ui.Button("SharesByAge", panel, inspector.ChartShareByAge);
			Ui.Button("SharesByIncome", panel, inspector.ChartShareByIncome);
			Ui.Button("SharesByGender", panel, inspector.ChartShareByGender);
			Ui.Button("SharesByPolitics", panel, inspector.ChartShareByPolitics);
			Ui.Button("SharesByEducation", panel, inspector.ChartShareByEducation);
			// Close captures the local inspector and deactivates it.
			Ui.Button("CloseShow", panel, delegate { inspector.gameObject.SetActive(false); });
			// The in-scene inspector starts hidden.
			inspector.gameObject.SetActive(false);
		}
		else {
			// A show offer instead shows its development cost and a Buy button bound to the
			// template's ShowPurchased.
			inspector.devCostField = Ui.Field("DevelopedFor", panel, "Developed for $", "M");
			Ui.Button("Buy", panel, inspector.ShowPurchased);
		}
		return inspector;
	}

	/// <summary>
	/// The budget input and the Develop button live under Development, outside the popup, while
	/// Clear, the guidance label and the offers panel sit inside it.
	/// </summary>
	static NewShowSelection BuildShowDevelopment(Transform root) {
		Transform development = Ui.Object("Development", root).transform;
		InputField budget = Ui.Add<InputField>("DevelopmentBudget", development);
		CanvasGroup popup = Ui.Popup("ShowSelection", root);
		NewShowSelection selection = popup.gameObject.AddComponent<NewShowSelection>();
		selection.budgetLabel = budget;
		selection.showSelectionOpacity = popup;
		selection.showSelectorRoot = popup.GetComponent<RectTransform>();
		selection.inspectorLabel = Ui.Label("Guidance", popup.transform);
		selection.showSelectionPanel = Ui.Rect("Offers", popup.transform);
		// Offers use the template form of the show inspector, named ShowOffer, so they get the Buy
		// button and no chart buttons.
		selection.showInspectorPrefab = BuildShowInspector(null, "ShowOffer");
		Ui.Button("Develop", development, selection.GenerateShowSelection);
		Ui.Button("Clear", popup.transform, selection.ClearShowList);
		return selection;
	}

	/// <summary>
	/// The event popup is a child of the selection, and its RectTransform serves as eventInspector,
	/// which holds the list of event inspectors.
	/// </summary>
	static ShowEventSelection BuildEventSelection(Transform root) {
		ShowEventSelection selection = Ui.Add<ShowEventSelection>("Events", root);
		selection.opacity = Ui.Popup("EventPopup", selection.transform);
		selection.eventInspector = selection.opacity.GetComponent<RectTransform>();
		selection.inspectorList = Ui.Rect("EventList", selection.eventInspector);

		ShowEventInspector inspector = Ui.Prefab<ShowEventInspector>("Event");
		inspector.background = inspector.gameObject.AddComponent<Image>();
		inspector.titleLabel = Ui.Label("EventTitle", inspector.transform);
		inspector.descriptionLabel = Ui.Label("EventDescription", inspector.transform);
		inspector.optionsParent = Ui.Rect("Options", inspector.transform);
		// Each event option is a text with a button on one object, created from the option
		// template.
		inspector.showOptionViewPrefab = Ui.Prefab<ShowEventOptionView>("Option");
		inspector.showOptionViewPrefab.optionLabel = inspector.showOptionViewPrefab.gameObject.AddComponent<Text>();
		inspector.showOptionViewPrefab.button = inspector.showOptionViewPrefab.gameObject.AddComponent<Button>();
		selection.inspectorPrefab = inspector;
		return selection;
	}

	/// <summary>
	/// The report object holds the seven summary readouts, a chart popup and five graph templates;
	/// the GenerateCharts object built after it only forwards its seven buttons to this report.
	/// </summary>
	static GenerateReport BuildReport(Transform root) {
		GenerateReport report = Ui.Add<GenerateReport>("Report", root);
		Transform panel = report.transform;
		report.colorsPerSeries = palette;
		// The highest and lowest rated fields get "N/A" as their last argument, while the money
		// fields get "0".
		report.highestRatedShowLabel = Ui.Field("HighestRated", panel, "Highest rated: ", "", "N/A");
		report.lowestRatedShowLabel = Ui.Field("LowestRated", panel, "Lowest rated: ", "", "N/A");
		report.incPerSeasonLabel = Ui.Field("IncomeThisSeason", panel, "Income this season: $", "M", "0");
		report.expPerSeasonLabel = Ui.Field("ExpensesThisSeason", panel, "Expenses this season: $", "M", "0");
		report.maintenanceLabel = Ui.Field("Maintenance", panel, "Maintenance: $", "M", "0");
		report.syndicationLabel = Ui.Field("SyndicationRevenue", panel, "Syndication: $", "M", "0");
		report.avgDevelopmentLabel = Ui.Field("AverageDevelopment", panel, "Average development: $", "M", "0");
		report.opacity = Ui.Popup("Chart", panel);
		report.reportRect = report.opacity.GetComponent<RectTransform>();
		report.chartLabel = Ui.Label("ChartTitle", report.reportRect);
		Ui.Button("Dismiss", report.reportRect, report.Dismiss);
		report.barGraphPrefab = Ui.Prefab<WMG_Axis_Graph>("BarGraph");
		report.stackedBarGraphPrefab = Ui.Prefab<WMG_Axis_Graph>("StackedBarGraph");
		report.middleBarGraphPrefab = Ui.Prefab<WMG_Axis_Graph>("MiddleBarGraph");
		report.lineGraphPrefab = Ui.Prefab<WMG_Axis_Graph>("LineGraph");
		report.pieGraphPrefab = Ui.Prefab<WMG_Pie_Graph>("PieGraph");

		// GenerateCharts is a separate child of root and is not returned; it reaches the report
		// through reportGenerator, so the report has to be built first.
		GenerateCharts charts = Ui.Add<GenerateCharts>("Charts", root);
		charts.reportGenerator = report;
		Ui.Button("IncomePerDay", charts.transform, charts.ChartIncomePerDay);
		Ui.Button("IncomePerSeason", charts.transform, charts.ChartIncomePerSeason);
		Ui.Button("ExpensesPerSeason", charts.transform, charts.ChartExpensesPerSeason);
		Ui.Button("ExpenseDistribution", charts.transform, charts.ChartExpenseDistribution);
		Ui.Button("RatingsPerSeason", charts.transform, charts.ChartOverallRatingsPerSeason);
		Ui.Button("RatingsPerDay", charts.transform, charts.ChartOverallRatingsPerDay);
		Ui.Button("RatingsByShow", charts.transform, charts.ChartRatingsByShow);
		return report;
	}

	/// <summary>
	/// Creates one toggle per RatingsType value, each named after that value.
	/// </summary>
	static void BuildRatingsTypeButtons(Transform root) {
		Transform list = Ui.Object("RatingsTypes", root).transform;
		// Enum.GetValues yields the values in order of their underlying numbers, so the toggles
		// are added in that order.
		foreach (RatingsReport.RatingsType type in System.Enum.GetValues(typeof(RatingsReport.RatingsType))) {
			RatingsTypeButton button = Ui.Add<RatingsTypeButton>(type.ToString(), list);
			button.thisRatingsType = type;
			button.thisToggle = button.gameObject.AddComponent<Toggle>();
			// Only totalRatings starts switched on; every other type starts off.
			button.thisToggle.isOn = type == RatingsReport.RatingsType.totalRatings;
			button.toggleColors = button.gameObject.AddComponent<ToggleColor>();
			button.toggleColors.toggle = button.thisToggle;
			button.toggleColors.image = button.gameObject.AddComponent<Image>();
			// Inactive toggles use palette entry 7.
			button.toggleColors.inactiveColor = palette[7];
		}
	}
}

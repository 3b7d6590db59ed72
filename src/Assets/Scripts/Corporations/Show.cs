/*
 * Represents one networked TV show instance. Its fixed data (name, duration, genre, base appeals,
 * costs) comes from a ShowRecord found by recordIndex, and its per-instance values are rolled in
 * Randomize. Each audience-appeal property scales a private base value by quality and then
 * multiplies it by the matching modifier of every characteristic index the show carries. The base
 * appeal fields are not SyncVars, so each peer keeps its own copy, while quality, cost and the
 * other rolled values are synced. On each client the show registers in allShowsInPlay and on the
 * season-start event, and OnDestroy undoes both. Ratings logged during a showing are averaged and
 * stored when RpcGoingOffAir fires.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

public class Show : NetworkBehaviour {
  public enum Type {
    comedy,
    drama,
    news,
    movie,
    infomercial,
    sports,
    childrens,
    reality,
    talk,
    none
  }

  public const int seasonsRequiredForSyndication = 10;
  public const int maxCharacteristics = 3;
  /// <summary>
  /// Caps the avgRatings and totalRatings histories in RpcGoingOffAir; once a list passes 15
  /// entries, the oldest entry is dropped.
  /// </summary>
  public const int historyLength = 15;

  /// <summary>
  /// Bound for growthPotential: Randomize rolls it between -0.15 and 0.15.
  /// </summary>
  const float growthMax = 0.15f;

  [SyncVar] 
  public NetworkInstanceId ownerId;

  [SyncVar] 
  public int recordIndex;

  [SyncVar] 
  public int scheduledInstances;

  [SyncVar] 
  public int screenedInstances;

  [SyncVar]
  public int seasonsOnAir;

  /// <summary>
  /// Cache filled by the owner property on first access.
  /// </summary>
  public Player _owner = null;

  #region So we don't have to call ownable.owner.owner
  /// <summary>
  /// Resolves the owning Player lazily from ownerId, trying the client scene first and then the
  /// server, and caches the result in _owner.
  /// </summary>
  public Player owner {
    get {
      if (_owner == null) {
        _owner = ClientScene.FindLocalObject(ownerId)?.GetComponent<Player>();
        if (_owner == null)
          _owner = NetworkServer.FindLocalObject(ownerId).GetComponent<Player>();       
      }
      return _owner;
    }
  }
  #endregion

  /// <summary>
  /// recordIndex must be a valid position in Persistent.data.allShows.records, because every
  /// record-backed property goes through this lookup.
  /// </summary>
  public ShowRecord record {
    get { 
      return Persistent.data.allShows.records[recordIndex];
    }
  }

  public string showName {
    get { return record.name; }
  }

  public int duration {
    get { return record.duration; }
  }

  public Type type {
    get { return record.type; }
  }

  /// <summary>
  /// Multiplicative, so order does not matter: a record cost of 100 with characteristics whose
  /// modifiers are 1.2 and 0.5 gives 100 × 1.2 × 0.5 = 60. With no characteristics it returns the
  /// record value unchanged.
  /// </summary>
  public float maintenanceCost {
    get { 
      float modifiedCost = record.maintenanceCost;
      foreach (int characteristicIndex in characteristics) {
        modifiedCost *= Persistent.data.GetCharacteristic(characteristicIndex).maintenanceCostMod;
      }
      return modifiedCost;
    }
  }

  public string description {
    get { return record.description; }
  }

  /// <summary>
  /// Quality is applied before the characteristic modifiers, so a quality of 0 gives a bonus of 0
  /// whatever the modifiers are.
  /// </summary>
  public float syndicationBonus {
    get {
      float modifiedBonus = record.syndicationBonus * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedBonus *= Persistent.data.GetCharacteristic(showCharacteristicIndex).syndicationBonusMod;
      }
      return modifiedBonus;
    }
  }

  /// <summary>
  /// Base value copied from the record in Randomize and ResetGrowth, and compounded by
  /// ModifyGrowth; the same pattern holds for each _appeal field below.
  /// </summary>
  float _appealUnder18;
  /// <summary>
  /// Effective appeal = base × quality × each characteristic's modifier. For example, a base of
  /// 0.4, quality 1.5 and one characteristic with modifier 0.5 gives 0.4 × 1.5 × 0.5 = 0.3.
  /// </summary>
  public float appealUnder18 {
    get {
      float modifiedAppeal = _appealUnder18 * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealUnder18Mod;
      }
      return modifiedAppeal;
    }
  }

  float _appeal18To34;
  public float appeal18To34 {
    get {
      float modifiedAppeal = _appeal18To34 * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appeal18To34Mod;
      }
      return modifiedAppeal;
    }
  }

  float _appeal35To54;
  public float appeal35To54 {
    get {
      float modifiedAppeal = _appeal35To54 * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appeal35To54Mod;
      }
      return modifiedAppeal;
    }
  }

  float _appeal55Plus;
  public float appeal55Plus {
    get {
      float modifiedAppeal = _appeal55Plus * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appeal55PlusMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealToMen;
  public float appealToMen {
    get {
      float modifiedAppeal = _appealToMen * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealToMenMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealToWomen;
  public float appealToWomen {
    get {
      float modifiedAppeal = _appealToWomen * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealToWomenMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealToGeneralEd;
  public float appealToGeneralEd {
    get {
      float modifiedAppeal = _appealToGeneralEd * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealToGeneralEdMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealToUndergraduates;
  public float appealToUndergraduates {
    get {
      float modifiedAppeal = _appealToUndergraduates * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealToUndergraduatesMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealToGraduates;
  public float appealToGraduates {
    get {
      float modifiedAppeal = _appealToGraduates * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealToGraduatesMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealToUnder30K;
  public float appealToUnder30K {
    get {
      float modifiedAppeal = _appealToUnder30K * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealToUnder30KMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealTo30KTo50K;
  public float appealTo30KTo50K {
    get {
      float modifiedAppeal = _appealTo30KTo50K * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealTo30KTo50KMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealTo50KTo75K;
  public float appealTo50KTo75K {
    get {
      float modifiedAppeal = _appealTo50KTo75K * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealTo50KTo75KMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealTo75KPlus;
  public float appealTo75KPlus {
    get {
      float modifiedAppeal = _appealTo75KPlus * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealTo75KPlusMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealToConservatives;
  public float appealToConservatives {
    get {
      float modifiedAppeal = _appealToConservatives * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealToConservativesMod;
      }
      return modifiedAppeal;
    }
  }

  float _appealToLiberals;
  public float appealToLiberals {
    get {
      float modifiedAppeal = _appealToLiberals * quality;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedAppeal *= Persistent.data.GetCharacteristic(showCharacteristicIndex).appealToLiberalsMod;
      }
      return modifiedAppeal;
    }
  }

  /// <summary>
  /// Set from the record's fatigueThreshold in Randomize; unlike the appeal bases, it is synced.
  /// </summary>
  [SyncVar] 
  int _timesCanRunPerWeek;
  /// <summary>
  /// Additive rather than multiplicative: a base of 3 with characteristic modifiers +1 and -2 gives
  /// 2 runs per week.
  /// </summary>
  public int timesCanRunPerWeek {
    get {
      int modifiedValue = _timesCanRunPerWeek;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedValue += Persistent.data.GetCharacteristic(showCharacteristicIndex).fatigueThresholdMod;
      }
      return modifiedValue;
    }
  }

  /// <summary>
  /// Rolled in Randomize as a random value in [0, 1] plus a factor based on development cost, so it
  /// can exceed 1.
  /// </summary>
  [SyncVarAttribute]
  public float quality;

  /// <summary>
  /// Added to the characteristics' growthMod values in GoingOnAir to set how far each appeal can
  /// grow per airing.
  /// </summary>
  [SyncVar]
  public float growthPotential;

  [SyncVar]
  public float loyalty;

  [SyncVar]
  public float fatigue;

  [SyncVar]
  public float cost;

  /// <summary>
  /// The two appeals already include quality, so quality counts twice here. For example, both
  /// appeals at 0.4 and quality 0.5 give 5 × 0.4 × 0.5 = 1.
  /// </summary>
  public float criticalReception {
    get {
      return 5f * ((appealToUndergraduates + appealToGraduates) / 2f) * quality;
    }
  }

  /// <summary>
  /// Record threat level plus the sum of each characteristic's fccThreatLevelMod.
  /// </summary>
  public float fccThreatLevel {
    get {
      float modifiedThreatLevel = record.fccThreatLevel;
      foreach (int showCharacteristicIndex in characteristics) {
        modifiedThreatLevel += Persistent.data.GetCharacteristic(showCharacteristicIndex).fccThreatLevelMod;
      }
      return modifiedThreatLevel;
    }
  }

  /// <summary>
  /// Indexes passed to Persistent.data.GetCharacteristic; every modifier-based property iterates
  /// this list.
  /// </summary>
  public SyncListInt characteristics = new SyncListInt();
  /// <summary>
  /// Filled by LogRatings while the show airs, and averaged and cleared in RpcGoingOffAir.
  /// </summary>
  List<Ratings> ratingsThisShowing = new List<Ratings>();
  /// <summary>
  /// One averaged Ratings entry per airing, at most historyLength entries long.
  /// </summary>
  public List<Ratings> avgRatings = new List<Ratings>();
  /// <summary>
  /// Snapshot of the needle's currentRatings at each airing's end, trimmed in step with avgRatings.
  /// </summary>
  public List<Ratings> totalRatings = new List<Ratings>();

  /// <summary>
  /// Cleared on each new season by NewSeasonStarted; nothing in this class sets it to true.
  /// </summary>
  public bool ticked = false;

  /// <summary>
  /// Compares against Player.local, so that player must already exist when this is read.
  /// </summary>
  public bool isMine {
    get {
      return ownerId == Player.local.netId;
    }
  }

  /// <summary>
  /// Registers with the global show list and the static season event, and renames the GameObject to
  /// the show's name. OnDestroy reverses both registrations.
  /// </summary>
  public override void OnStartClient() {
    base.OnStartClient();
    Persistent.data.allShowsInPlay.Add(this);
    Needle.NewSeasonStarted += NewSeasonStarted;
    name = record.name;
  }

  /// <summary>
  /// The growth range is growthPotential plus every characteristic's growthMod. For example, 0.1 +
  /// 0.05 = 0.15 lets each appeal grow by a factor between 1 and 1.15.
  /// </summary>
  public void GoingOnAir() {
    float growthModifier = growthPotential;
    foreach (int index in characteristics) {
      growthModifier += Persistent.data.GetCharacteristic(index).growthMod;
    }
    ModifyGrowth(growthModifier);
  }

  /// <summary>
  /// Each appeal gets its own independent roll, and the factors compound across successive calls
  /// until ResetGrowth restores the record values.
  /// </summary>
  public void ModifyGrowth(float growthModifier) {
    _appealUnder18 *= 1f + Random.Range(0f, growthModifier);
    _appeal18To34 *= 1f + Random.Range(0f, growthModifier);
    _appeal35To54 *= 1f + Random.Range(0f, growthModifier);
    _appeal55Plus *= 1f + Random.Range(0f, growthModifier);
    _appealToMen *= 1f + Random.Range(0f, growthModifier);
    _appealToWomen *= 1f + Random.Range(0f, growthModifier);
    _appealToGeneralEd *= 1f + Random.Range(0f, growthModifier);
    _appealToUndergraduates *= 1f + Random.Range(0f, growthModifier);
    _appealToGraduates *= 1f + Random.Range(0f, growthModifier);
    _appealToUnder30K *= 1f + Random.Range(0f, growthModifier);
    _appealTo30KTo50K *= 1f + Random.Range(0f, growthModifier);
    _appealTo50KTo75K *= 1f + Random.Range(0f, growthModifier);
    _appealTo75KPlus *= 1f + Random.Range(0f, growthModifier);
    _appealToConservatives *= 1f + Random.Range(0f, growthModifier);
    _appealToLiberals *= 1f + Random.Range(0f, growthModifier);
  }

  /// <summary>
  /// Does nothing unless the owner's corporation allows growth loss. Otherwise it discards all
  /// accumulated growth but leaves quality and the runs per week untouched.
  /// </summary>
  public void ResetGrowth() {
    if (!owner.corpInstance.allowGrowthLoss) {
      return;
    }
    _appealUnder18 = record.appealUnder18;
    _appeal18To34 = record.appeal18To34;
    _appeal35To54 = record.appeal35To54;
    _appeal55Plus = record.appeal55Plus;
    _appealToMen = record.appealToMen;
    _appealToWomen = record.appealToWomen;
    _appealToGeneralEd = record.appealToGeneralEd;
    _appealToUndergraduates = record.appealToUndergraduates;
    _appealToGraduates = record.appealToGraduates;
    _appealToUnder30K = record.appealToUnder30K;
    _appealTo30KTo50K = record.appealTo30KTo50K;
    _appealTo50KTo75K = record.appealTo50KTo75K;
    _appealTo75KPlus = record.appealTo75KPlus;
    _appealToConservatives = record.appealToConservatives;
    _appealToLiberals = record.appealToLiberals;
  }

  /// <summary>
  /// Runs on every client. It averages the ratings logged this showing and pairs that average with
  /// the needle's current overall ratings.
  /// </summary>
  [ClientRpc]
  public void RpcGoingOffAir() {
    Ratings averageRating = Ratings.GetAverage(ratingsThisShowing);
    // Cleared right after averaging so the next airing starts with an empty sample.
    ratingsThisShowing.Clear();
    // Snapshot of the needle's overall ratings at the moment the show leaves the air.
    Ratings totalRating = Persistent.data.needle.currentRatings;
    avgRatings.Add(averageRating);
    totalRatings.Add(totalRating);
    // only store the last X ratings results
    if (avgRatings.Count > historyLength) {
      avgRatings.RemoveAt(0);
    }
    if (totalRatings.Count > historyLength) {
      totalRatings.RemoveAt(0);
    }
    // Takes the unit just before the needle, wrapping within 0–335. A needle at 10 gives 9, and a
    // needle at 0 gives 335. Adding 335 instead of subtracting 1 keeps the modulo operand
    // non-negative.
    int unitIndex = (Persistent.data.needle.unitIndex + 335) % 336;
    ShowInSchedule showInSchedule = owner.schedule.units[unitIndex].showOnSchedule;
    // The slot can be empty, in which case nothing is logged to the schedule.
    if (showInSchedule) {
      showInSchedule.LogRatings(averageRating, totalRating);
    }
  }

  public void NewSeasonStarted() {
    ticked = false;
  }

  /// <summary>
  /// Quality = random value in [0, 1] + (developmentCost / record.developmentCostMin) ×
  /// owner.overdevelopmentBonus. For example, 200 spent against a minimum of 100 with a bonus of
  /// 0.5 adds 1.0, giving quality between 1 and 2.
  /// </summary>
  public void Randomize(float developmentCost) {
    float qualityFactorFromCost = (developmentCost / record.developmentCostMin) * owner.overdevelopmentBonus;
    quality = Random.value + qualityFactorFromCost;
    growthPotential = Random.Range(-growthMax, growthMax);
    loyalty = Random.value;
    fatigue = Random.value;
    cost = developmentCost;
    // Copies the record's base appeals; until this runs, every appeal property returns 0.
    _appealUnder18 = record.appealUnder18;
    _appeal18To34 = record.appeal18To34;
    _appeal35To54 = record.appeal35To54;
    _appeal55Plus = record.appeal55Plus;
    _appealToMen = record.appealToMen;
    _appealToWomen = record.appealToWomen;
    _appealToGeneralEd = record.appealToGeneralEd;
    _appealToUndergraduates = record.appealToUndergraduates;
    _appealToGraduates = record.appealToGraduates;
    _appealToUnder30K = record.appealToUnder30K;
    _appealTo30KTo50K = record.appealTo30KTo50K;
    _appealTo50KTo75K = record.appealTo50KTo75K;
    _appealTo75KPlus = record.appealTo75KPlus;
    _appealToConservatives = record.appealToConservatives;
    _appealToLiberals = record.appealToLiberals;
    _timesCanRunPerWeek = record.fatigueThreshold;
  }

  public void LogRatings(Ratings ratingsToLog) {
    ratingsThisShowing.Add(ratingsToLog);
  }

  public Color GetColorInSchedule() {
    return Persistent.data.LookupColorForShow(type);
  }

  /// <summary>
  /// Width = unit width × duration plus one gap per boundary between units. For example, a 3-unit
  /// show with a unit width of 20 is 20 × 3 + 2 = 62 wide.
  /// </summary>
  public Vector2 GetSizeInSchedule() {
    float showDuration = duration;
    return new Vector2( (ScheduleUnit.width*showDuration) + (showDuration-1f), ScheduleUnit.height);
  }

  /// <summary>
  /// Unsubscribing keeps the static season event from calling into a destroyed show.
  /// </summary>
  public void OnDestroy() {
    Persistent.data.allShowsInPlay.Remove(this);
    Needle.NewSeasonStarted -= NewSeasonStarted;
  }
}

// Stand-in for the iTween tween library: a small working replacement with only the calls and
// hash keys the game's scripts use. Each tween is an iTween component on the tweened object that
// advances in its own Update, so tweens on inactive objects wait and destroyed objects take their
// tweens with them.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween, added to its target by the static calls (MoveTo, ScaleTo, FadeTo...).
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInSine,
		easeInOutSine,
		easeInBack,
		easeOutBack,
		easeOutCirc,
		easeOutExpo
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	private enum Kind
	{
		Move,
		Path,
		Scale,
		Rotate,
		Fade,
		Shake
	}

	/// <summary>
	/// How the end value comes from the start value: To replaces the named axes, Add adds the
	/// amount, Multiply scales each axis by it.
	/// </summary>
	private enum Mode
	{
		To,
		Add,
		Multiply
	}

	private Kind kind;
	private Mode mode;
	private Vector3 amount;
	private bool useX = true;
	private bool useY = true;
	private bool useZ = true;
	private float targetAlpha;
	private bool isLocal;
	private Vector3[] pathPoints;
	private Transform[] pathTransforms;
	private bool moveToPath;
	private float time;
	private float delay;
	private EaseType easeType = EaseType.easeOutExpo;
	private LoopType loopType = LoopType.none;
	private bool ignoreTimeScale;
	private string onComplete;
	private GameObject onCompleteTarget;
	private object onCompleteParams;

	private bool started;
	private bool finished;
	private bool reverse;
	private float elapsed;
	private Vector3 startValue;
	private Vector3 endValue;
	private float startAlpha;
	private Vector3[] points;
	private float[] distances;

	/// <summary>
	/// Builds the argument table from key, value pairs. Keys are lower-cased, so "isLocal" and
	/// "islocal" are the same key.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[((string)args[i]).ToLower()] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// Moves to "position" or to the named "x"/"y"/"z", or along "path" (Vector3[] or Transform[]).
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (args.Contains("path"))
		{
			iTween tween = Create(target, Kind.Path, Mode.To, args);
			tween.pathPoints = args["path"] as Vector3[];
			tween.pathTransforms = args["path"] as Transform[];
			tween.moveToPath = !args.Contains("movetopath") || (bool)args["movetopath"];
			return;
		}
		iTween move = Create(target, Kind.Move, Mode.To, args);
		move.ReadTarget(args, "position");
	}

	/// <summary>
	/// Moves by "amount" or by the named "x"/"y"/"z" from where the object is when the tween starts.
	/// </summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = Create(target, Kind.Move, Mode.Add, args);
		tween.ReadTarget(args, "amount");
	}

	/// <summary>
	/// Scales to "scale" or to the named "x"/"y"/"z".
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = Create(target, Kind.Scale, Mode.To, args);
		tween.ReadTarget(args, "scale");
	}

	/// <summary>
	/// Multiplies the scale by "amount", axis by axis.
	/// </summary>
	public static void ScaleBy(GameObject target, Hashtable args)
	{
		iTween tween = Create(target, Kind.Scale, Mode.Multiply, args);
		tween.amount = (Vector3)args["amount"];
	}

	/// <summary>
	/// Adds "amount" to the scale.
	/// </summary>
	public static void ScaleAdd(GameObject target, Hashtable args)
	{
		iTween tween = Create(target, Kind.Scale, Mode.Add, args);
		tween.amount = (Vector3)args["amount"];
	}

	/// <summary>
	/// Jumps to the given scale at once and tweens back to the current one.
	/// </summary>
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		iTween tween = Create(target, Kind.Scale, Mode.To, Hash("time", time));
		tween.amount = target.transform.localScale;
		target.transform.localScale = scale;
	}

	/// <summary>
	/// Adds "amount" degrees to the local Euler angles.
	/// </summary>
	public static void RotateAdd(GameObject target, Hashtable args)
	{
		iTween tween = Create(target, Kind.Rotate, Mode.Add, args);
		tween.amount = (Vector3)args["amount"];
	}

	/// <summary>
	/// Turns by "amount" full turns (1 is 360 degrees) on the local Euler angles.
	/// </summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		iTween tween = Create(target, Kind.Rotate, Mode.Add, args);
		tween.amount = (Vector3)args["amount"] * 360f;
	}

	/// <summary>
	/// Fades the material alpha of every renderer in the object and its children to "alpha" (or
	/// "amount").
	/// </summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween tween = Create(target, Kind.Fade, Mode.To, args);
		tween.targetAlpha = Convert.ToSingle(args.Contains("alpha") ? args["alpha"] : args["amount"]);
	}

	/// <summary>
	/// Fades to the given alpha over time seconds.
	/// </summary>
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	/// <summary>
	/// Jitters the scale by up to the given amount on each axis, then puts it back.
	/// </summary>
	public static void ShakeScale(GameObject target, Vector3 amount, float time)
	{
		iTween tween = Create(target, Kind.Shake, Mode.To, Hash("time", time));
		tween.amount = amount;
	}

	/// <summary>
	/// Ends every tween on the object without sending their oncomplete.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.finished = true;
			tween.enabled = false;
			Destroy(tween);
		}
	}

	/// <summary>
	/// Tweens running or waiting out their delay on the object.
	/// </summary>
	public static int Count(GameObject target)
	{
		int count = 0;
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (!tween.finished)
			{
				count++;
			}
		}
		return count;
	}

	private static iTween Create(GameObject target, Kind kind, Mode mode, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.mode = mode;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		if (args.Contains("easetype"))
		{
			object ease = args["easetype"];
			tween.easeType = (ease is string) ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease) : (EaseType)ease;
		}
		if (args.Contains("looptype"))
		{
			object loop = args["looptype"];
			tween.loopType = (loop is string) ? (LoopType)Enum.Parse(typeof(LoopType), (string)loop) : (LoopType)loop;
		}
		// A Hashtable gives null for a missing key.
		tween.onComplete = (string)args["oncomplete"];
		tween.onCompleteTarget = (GameObject)args["oncompletetarget"];
		tween.onCompleteParams = args["oncompleteparams"];
		return tween;
	}

	/// <summary>
	/// Reads a whole target vector under vectorKey, or only the axes named "x", "y" and "z".
	/// </summary>
	private void ReadTarget(Hashtable args, string vectorKey)
	{
		if (args.Contains(vectorKey))
		{
			this.amount = (Vector3)args[vectorKey];
			return;
		}
		this.useX = args.Contains("x");
		this.useY = args.Contains("y");
		this.useZ = args.Contains("z");
		this.amount = new Vector3(
			this.useX ? Convert.ToSingle(args["x"]) : 0f,
			this.useY ? Convert.ToSingle(args["y"]) : 0f,
			this.useZ ? Convert.ToSingle(args["z"]) : 0f);
	}

	private void Update()
	{
		if (this.finished)
		{
			return;
		}
		float delta = this.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (this.delay > 0f)
		{
			this.delay -= delta;
			if (this.delay > 0f)
			{
				return;
			}
			// The part of this frame left after the delay counts towards the tween.
			delta = -this.delay;
			this.delay = 0f;
		}
		if (!this.started)
		{
			this.Begin();
		}
		this.elapsed += delta;
		if (this.time > 0f && this.elapsed < this.time)
		{
			this.Apply(this.elapsed / this.time);
			return;
		}
		if (this.loopType == LoopType.none)
		{
			this.Apply(1f);
			this.finished = true;
			if (this.onComplete != null)
			{
				GameObject receiver = (this.onCompleteTarget != null) ? this.onCompleteTarget : base.gameObject;
				receiver.SendMessage(this.onComplete, this.onCompleteParams, SendMessageOptions.DontRequireReceiver);
			}
			Destroy(this);
			return;
		}
		// loop starts over from the start value; pingPong turns around at each end.
		this.elapsed = (this.time > 0f) ? this.elapsed % this.time : 0f;
		if (this.loopType == LoopType.pingPong)
		{
			this.reverse = !this.reverse;
		}
		this.Apply((this.time > 0f) ? this.elapsed / this.time : 0f);
	}

	/// <summary>
	/// Captures the start value when the delay ends and works out the end value from it.
	/// </summary>
	private void Begin()
	{
		this.started = true;
		if (this.kind == Kind.Fade)
		{
			Renderer[] renderers = base.gameObject.GetComponentsInChildren<Renderer>();
			this.startAlpha = (renderers.Length > 0) ? renderers[0].material.color.a : this.targetAlpha;
			return;
		}
		if (this.kind == Kind.Path)
		{
			this.BuildPath();
			return;
		}
		this.startValue = this.ReadValue();
		this.endValue = this.startValue;
		if (this.mode == Mode.Add)
		{
			this.endValue = this.startValue + this.amount;
		}
		else if (this.mode == Mode.Multiply)
		{
			this.endValue = new Vector3(this.startValue.x * this.amount.x, this.startValue.y * this.amount.y, this.startValue.z * this.amount.z);
		}
		else if (this.kind != Kind.Shake)
		{
			this.endValue = new Vector3(
				this.useX ? this.amount.x : this.startValue.x,
				this.useY ? this.amount.y : this.startValue.y,
				this.useZ ? this.amount.z : this.startValue.z);
		}
	}

	/// <summary>
	/// Sets the value for the given part (0 to 1) of the tween.
	/// </summary>
	private void Apply(float percent)
	{
		if (this.kind == Kind.Shake)
		{
			if (percent >= 1f)
			{
				this.WriteValue(this.startValue);
				return;
			}
			this.WriteValue(this.startValue + new Vector3(
				UnityEngine.Random.Range(-1f, 1f) * this.amount.x,
				UnityEngine.Random.Range(-1f, 1f) * this.amount.y,
				UnityEngine.Random.Range(-1f, 1f) * this.amount.z));
			return;
		}
		float eased = Ease(this.easeType, this.reverse ? 1f - percent : percent);
		if (this.kind == Kind.Fade)
		{
			float alpha = this.startAlpha + (this.targetAlpha - this.startAlpha) * eased;
			foreach (Renderer tweenRenderer in base.gameObject.GetComponentsInChildren<Renderer>())
			{
				Color color = tweenRenderer.material.color;
				color.a = alpha;
				tweenRenderer.material.color = color;
			}
			return;
		}
		if (this.kind == Kind.Path)
		{
			this.WriteValue(this.PointOnPath(eased));
			return;
		}
		// Not Vector3.Lerp: the back eases overshoot past 0 and 1.
		this.WriteValue(this.startValue + (this.endValue - this.startValue) * eased);
	}

	private Vector3 ReadValue()
	{
		if (this.kind == Kind.Scale || this.kind == Kind.Shake)
		{
			return base.transform.localScale;
		}
		if (this.kind == Kind.Rotate)
		{
			return base.transform.localEulerAngles;
		}
		return this.isLocal ? base.transform.localPosition : base.transform.position;
	}

	/// <summary>
	/// Writes only the axes this tween names, leaving the others to other tweens.
	/// </summary>
	private void WriteValue(Vector3 value)
	{
		Vector3 current = this.ReadValue();
		if (this.useX)
		{
			current.x = value.x;
		}
		if (this.useY)
		{
			current.y = value.y;
		}
		if (this.useZ)
		{
			current.z = value.z;
		}
		if (this.kind == Kind.Scale || this.kind == Kind.Shake)
		{
			base.transform.localScale = current;
		}
		else if (this.kind == Kind.Rotate)
		{
			base.transform.localEulerAngles = current;
		}
		else if (this.isLocal)
		{
			base.transform.localPosition = current;
		}
		else
		{
			base.transform.position = current;
		}
	}

	/// <summary>
	/// Takes the path's points (from the current position first when movetopath is on) and the
	/// distance along the path to each of them.
	/// </summary>
	private void BuildPath()
	{
		Vector3[] given = this.pathPoints;
		if (this.pathTransforms != null)
		{
			given = new Vector3[this.pathTransforms.Length];
			for (int i = 0; i < given.Length; i++)
			{
				given[i] = this.isLocal ? this.pathTransforms[i].localPosition : this.pathTransforms[i].position;
			}
		}
		int offset = this.moveToPath ? 1 : 0;
		this.points = new Vector3[given.Length + offset];
		if (this.moveToPath)
		{
			this.points[0] = this.ReadValue();
		}
		Array.Copy(given, 0, this.points, offset, given.Length);
		this.distances = new float[this.points.Length];
		for (int i = 1; i < this.points.Length; i++)
		{
			Vector3 step = this.points[i] - this.points[i - 1];
			this.distances[i] = this.distances[i - 1] + Mathf.Sqrt(step.x * step.x + step.y * step.y + step.z * step.z);
		}
	}

	/// <summary>
	/// The point at the given part (0 to 1) of the path's length, straight between its points.
	/// </summary>
	private Vector3 PointOnPath(float part)
	{
		float distance = Mathf.Clamp01(part) * this.distances[this.distances.Length - 1];
		for (int i = 1; i < this.points.Length; i++)
		{
			if (distance <= this.distances[i] || i == this.points.Length - 1)
			{
				float segment = this.distances[i] - this.distances[i - 1];
				float along = (segment > 0f) ? Mathf.Clamp01((distance - this.distances[i - 1]) / segment) : 1f;
				return Vector3.Lerp(this.points[i - 1], this.points[i], along);
			}
		}
		return this.points[0];
	}

	/// <summary>
	/// Maps a linear 0 to 1 progress onto the ease curve; the back eases go a little past the ends.
	/// </summary>
	private static float Ease(EaseType ease, float t)
	{
		const float back = 1.70158f;
		switch (ease)
		{
			case EaseType.linear:
				return t;
			case EaseType.easeInSine:
				return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine:
				return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
			case EaseType.easeInBack:
				return t * t * ((back + 1f) * t - back);
			case EaseType.easeOutBack:
				float u = t - 1f;
				return 1f + u * u * ((back + 1f) * u + back);
			case EaseType.easeOutCirc:
				return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			default:
				return (t >= 1f) ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}

/*
 * Drives a computer-controlled opponent in a knockout arena and ends the round when one remains.
 * Each physics step it pushes itself left or right at random and, while more than one
 * "Player"-tagged object exists, may dash with a large force and retag itself "hit" for a short
 * cooldown. A stun countdown pauses all of these decisions. Touching a "hole" trigger costs a life
 * and moves it to a shared respawn point, which a shared counter shifts. Static fields on Spawn,
 * controllerManager, score and ShowPanels carry the respawn counter, lowest-lives record, result
 * text and round-over flag between opponents.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AIMovement : MonoBehaviour
{
  private AudioSource bam;
  private Rigidbody rb;
  private Transform respawn;
  /// <summary>
  /// Stun length in seconds, applied while this object overlaps a "hit" trigger.
  /// </summary>
  public float stun = 0.69f;
  public float cooldown = 2.0f;
  /// <summary>
  /// Seconds left before the AI may act again; it moves only at zero or below.
  /// </summary>
  private float stunTemp;
  /// <summary>
  /// While positive, the tag set by a dash stays "hit"; once it runs out the tag returns to
  /// "Player".
  /// </summary>
  private float cooldownTemp;
  private int lives = ShowPanels.maxLives;
  private int startLives;
  /// <summary>
  /// Drift force is speed; a dash uses speed * power, 6 * 100 = 600 with the defaults.
  /// </summary>
  public ushort speed = 6;
  public ushort power = 100;
  private bool isAlive = true;

  void Start()
  {
    rb = GetComponent<Rigidbody>();
    bam = GetComponent<AudioSource>();
    cooldownTemp = 0.0f;
    // Starting at 2 makes the AI wait about two seconds before its first move.
    stunTemp = 2.0f;
    lives = ShowPanels.maxLives;
    startLives = lives;
    respawn = GameObject.FindWithTag("Respawn").transform;
    Advertisement.Initialize("YOUR_GAME_ID");
  }

  void FixedUpdate()
  {
    // Keeps the shared counter within 0–4, the range the respawn switch uses.
    if(Spawn.spawnCount > 4){
      Spawn.spawnCount = 0;
    }

    // Runs only after at least one life is lost, so an untouched opponent never takes the
    // lowest-score record, and only while alive, so a lost one keeps it reset.
    if(isAlive && lives != startLives){
      if(lives < controllerManager.highScore){
        controllerManager.highScore = lives;
        controllerManager.hsName = gameObject.name;
      }
    }

    if (cooldownTemp > 0.0f)
    {
      cooldownTemp -= Time.deltaTime;
    }
    else
    {
      if (gameObject.tag != "Player")
      {
        gameObject.tag = "Player";
      }
    }

    if (cooldownTemp < 0.0f)
    {
      cooldownTemp = 0.0f;
    }

    if(isAlive)
    {
      if (stunTemp <= 0.0f)
      {
        // The integer overload excludes the maximum, so dir is 2–11. Even values drift left, odd
        // ones right.
        int dir = Random.Range(2, 12);
        if (dir % 2 == 0)
        {
          rb.AddForce(Vector3.left * speed);
        }
        else
        {
          rb.AddForce(Vector3.right * speed);
        }
        // The count includes this object only when its own tag is currently "Player".
        if (GameObject.FindGameObjectsWithTag("Player").Length > 1)
        {
          switch (dir)
          {
            case 2:
                rb.AddForce(Vector3.forward * speed * power);
                // The stun lasts dir seconds. For example, dir 7 pushes right, then dashes forward
                // and right, waits 7 s and stays "hit" for 0.69 s.
                stunTemp = dir;
                gameObject.tag = "hit";
                cooldownTemp = 0.69f;
                break;
            case 3:
                rb.AddForce(Vector3.back * speed * power);
                stunTemp = dir;
                gameObject.tag = "hit";
                cooldownTemp = 0.69f;
                break;
            case 4:
                rb.AddForce(Vector3.back * speed * power);
                rb.AddForce(Vector3.left * speed * power);
                gameObject.tag = "hit";
                stunTemp = dir;
                cooldownTemp = 0.69f;
                break;
            case 5:
                rb.AddForce(Vector3.back * speed * power);
                rb.AddForce(Vector3.right * speed * power);
                gameObject.tag = "hit";
                stunTemp = dir;
                cooldownTemp = 0.69f;
                break;
            case 6:
                rb.AddForce(Vector3.forward * speed * power);
                rb.AddForce(Vector3.left * speed * power);
                gameObject.tag = "hit";
                stunTemp = dir;
                cooldownTemp = 0.69f;
                break;
            case 7:
                rb.AddForce(Vector3.forward * speed * power);
                rb.AddForce(Vector3.right * speed * power);
                gameObject.tag = "hit";
                stunTemp = dir;
                cooldownTemp = 0.69f;
                break;
            case 8:
                rb.AddForce(Vector3.back * speed * power);
                rb.AddForce(Vector3.left * speed * power);
                gameObject.tag = "hit";
                stunTemp = dir;
                cooldownTemp = 0.69f;
                break;
            case 9:
                rb.AddForce(Vector3.right * speed * power);
                stunTemp = dir;
                gameObject.tag = "hit";
                cooldownTemp = 0.69f;
                break;
            case 10:
                rb.AddForce(Vector3.left * speed * power);
                stunTemp = dir;
                gameObject.tag = "hit";
                cooldownTemp = 0.69f;
                break;
            // Waits without dashing.
            case 11:
                stunTemp = dir;
                cooldownTemp = 0.69f;
                break;
            case 12:
                stunTemp = dir;
                cooldownTemp = 0.69f;
                break;
            default:
                break;
          }
        }
      }
      else
      {
        stunTemp -= Time.deltaTime;
      }
    }

    // isAlive makes this run once. Resetting highScore to int.MaxValue lets any survivor who has
    // lost a life claim the record. The object is removed after 2 s.
    if (lives <= 0 && isAlive)
    {
      isAlive = false;
      score.lowestScore.text = gameObject.name + " Lost!";
      rb.AddForce(Vector3.up * power);
      controllerManager.highScore = int.MaxValue;
      Destroy(gameObject, 2);
    }

    // Requiring no "hit" objects waits for every attack tag to clear before a winner is declared;
    // isDone declares it once.
    if (!score.isDone && GameObject.FindGameObjectsWithTag("Player").Length == 1 && GameObject.FindGameObjectsWithTag("hit").Length == 0)
    {
      score.isDone = true;
      score.lowestScore.text = gameObject.name + " Won!";
      // Invoke finds the method by its name, so renaming mainMenu would stop the menu from
      // loading.
      Invoke("mainMenu", 5.0f);
    }
  }

  void OnTriggerEnter(Collider col)
  {
    if (col.tag == "Player" || col.tag == "hit")
    {
      // The AudioSource is optional, so it is checked before playing.
      if (bam != null)
      {
        bam.Play();
      }
    }
  }

  void OnTriggerStay(Collider col)
  {
    if (col.tag == "hole")
    {
      if(rb != null)
      {
        rb.velocity = Vector3.zero;
      }
      // The life is lost even when no respawn point is cached yet. In that case the object stays
      // in place and only looks the point up.
      lives--;
      if (respawn != null)
      {
        transform.position = respawn.position;
        // Moves the shared point 5 units after use, so the next respawn lands elsewhere. For
        // example, with a count of 2, the next respawn is 5 units back.
        switch(Spawn.spawnCount){
          case 1:
              respawn.Translate(Vector3.right*5);
              break;
          case 2:
              respawn.Translate(Vector3.back*5);
              break;
          case 3:
              respawn.Translate(Vector3.left*5);
              break;
          case 4:
              respawn.Translate(Vector3.forward*5);
              break;
          default:
              break;
        }
        Spawn.spawnCount++;
      }
      else
      {
        respawn = GameObject.FindWithTag("Respawn").transform;
      }
    }

    if (col.tag == "hit")
    {
      // This replaces any longer stun. An 11 s self-stun drops to 0.69 s with the default.
      stunTemp = stun;
    }
  }

  void mainMenu()
  {
    if(Advertisement.IsReady() && ShowPanels.isAds == true){
      Advertisement.Show();
    }
    // The scene name must match one in the build settings.
    SceneManager.LoadScene("main menu");
  }
}

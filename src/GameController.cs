/*
 * Runs a wave-based rhythm game. readXMLFile builds GameWaves and Rodada objects from an XML
 * resource. Each frame, Update spawns prompt objects that move left from the spawner, timed per
 * note, and scores the player's button presses by how far the oldest prompt is from the wall.
 * Three lists share the wave state: wave holds moves not yet spawned, generatedMoves keeps the
 * whole wave order so the expected move can be found, and movementSpawned holds live prompts,
 * oldest first. When destroyedMoves reaches the round's note count, Update pauses, shows
 * confirmPanel and waits for "Down" before loading the next round.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class GameController : MonoBehaviour {

    private enum gameState { FINISHED, RUNNING, STOPPED }

    private enum Moves { soquinho, cima, baixo, tras, frente, ERROR };

    enum maos_enum { baixo, cima, frente, idle, tras, soquinho };

    private bool canContinue = false;

    public GameObject confirmPanel;

    public GameObject spawner;

    public GameObject player;
    public GameObject enemy;
    public Text txtCombo;
    public Text txtMultiplier;
    public Animator animator;
    public Animator maos;
    public GameObject wall;
    public GameObject[] botoes;


    private Color currentColor;

    private gameState currentGameState = gameState.RUNNING;

    private bool end = false;

    private bool firstTurn = true;

    private float elapsedTime = 0f;

    public AudioSource audioplayer;

    public AudioSource musica_fundo;

    private List<Moves> wave;

    private List<Moves> generatedMoves;

    private Moves currentEnemyMove;

    private Moves expectedMove;

    private Moves currentPlayerMove;

    public GameObject [] maos_desab;

    public int paddingX = 10;

    public int speedX = 10;

    public AudioClip[] sons;

    public AudioClip[] musicas;

    private int totalSpawned = 0;

    private int waveNumber = 0;

    private int destroyedMoves = 0;

    private int timesPressed = 0;

    private float comboMultiplier = 0f;

    private float timeAcc = 0f;

    public float spawnTime = 0.5f;

    private int waveSize;

    private List<GameObject> movementSpawned;

    private GameWaves gameWaves;

    private bool waveFinished = false;

    private bool newWave = true;

    private float pontuacao = 0f;

    private bool firstMove = true;


    /// <summary>
    /// Looks up note `nota` of round `n_rodada` and maps its name to a Moves value. Any other
    /// string gives ERROR, which setEnemyMovement's switch spawns nothing for.
    /// </summary>
    private Moves getEnemyMove(int n_rodada, int nota)
    {
        Rodada rodada = gameWaves.getRodada(n_rodada);
        switch (rodada.getCumprimento(nota))
        {
            case "soquinho":
                return Moves.soquinho;
            case "cima":
                return Moves.cima;
            case "baixo":
                return Moves.baixo;
            case "tras":
                return Moves.tras;
            case "frente":
                return Moves.frente;

        }
        return Moves.ERROR;
    }

    /// <summary>
    /// Shows only the maos_desab entry whose index equals the enum value and hides the rest of the
    /// first six. maos_enum order (baixo=0, cima=1, frente=2, idle=3, tras=4, soquinho=5) differs
    /// from Moves, so callers pass maos_enum rather than a cast Moves; for example, idle shows
    /// maos_desab[3].
    /// </summary>
    private void desabilitaOutros(maos_enum mao)
    {
        for (int i = 0; i < 6; i++)
        {
            if ((int)mao != i)
            {
                maos_desab[i].SetActive(false);
            }
            else
            {
                maos_desab[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides entries 0 to 4 and shows 5 and 6, so maos_desab must hold at least seven objects.
    /// </summary>
    private void desabilitaOutros2()
    {

        maos_desab[0].SetActive(false);
        maos_desab[1].SetActive(false);
        maos_desab[2].SetActive(false);
        maos_desab[3].SetActive(false);
        maos_desab[4].SetActive(false);
        maos_desab[5].SetActive(true);
        maos_desab[6].SetActive(true);
    }


    /// <summary>
    /// Refills both lists from round waveNumber. wave is consumed as prompts spawn, while
    /// generatedMoves stays whole so changeSequence can index it. The round must hold at least
    /// qtde_notas nota entries, or getCumprimento throws.
    /// </summary>
    private void setEnemyWave()
    {

        wave.Clear();
        generatedMoves.Clear();

        for (int i = 0; i < gameWaves.getRodada(waveNumber).qtde_notas; i++)
        {
            wave.Add(getEnemyMove(waveNumber, i));
            generatedMoves.Add(wave[i]);
        }

        
    }

    

    /// <summary>
    /// Update compares this count with the round's qtde_notas to detect the end of a wave.
    /// </summary>
    public void updateDestroyedMovements()
    {
        destroyedMoves += 1;
    }


    /// <summary>
    /// waveSize counts the notes left, including the current one. For example, with qtde_notas 4
    /// and waveSize 4, one resolve makes waveSize 3 and the expected move generatedMoves[1]. At
    /// waveSize 1 nothing changes, so the expected move stays on the last note.
    /// </summary>
    private void changeSequence()
    {
        if(waveSize > 1)
        {
            waveSize -= 1;
            expectedMove = generatedMoves[gameWaves.getRodada(waveNumber).qtde_notas - waveSize];
        }

    }


    private bool verifyTimer()
    {
        if (elapsedTime > 0.5)
        {
            elapsedTime = 0f;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The first call ever passes at once through firstMove; after that, a spawn waits until
    /// timeAcc exceeds spawnTime. Resetting timeAcc starts the next gap from zero.
    /// </summary>
    private bool needSpawnMovement()
    {
        if(timeAcc > spawnTime || firstMove)
        {
            timeAcc = 0f;
            firstMove = false;
            return true;
        }
        return false;
    }


    /// <summary>
    /// Spawns the botoes prefab for wave[0] at the spawner, moving left at speedX. botoes follows
    /// Moves order, so soquinho uses botoes[0] and frente uses botoes[4]. The prompt is appended to
    /// movementSpawned, which keeps it oldest first. An empty wave does nothing.
    /// </summary>
    private void setEnemyMovement()
    {

        if (wave.Count > 0)
        {

            currentEnemyMove = wave[0];

            switch (currentEnemyMove)
            {
                case Moves.soquinho:
                    GameObject movObj = Instantiate(botoes[0], spawner.transform.position, Quaternion.identity);
                    movObj.GetComponent<Rigidbody2D>().velocity = Vector2.left * speedX;
                    movementSpawned.Add(movObj);
                    totalSpawned++;
                    break;
                case Moves.cima:
                    movObj = Instantiate(botoes[1], spawner.transform.position, Quaternion.identity);
                    movObj.GetComponent<Rigidbody2D>().velocity = Vector2.left * speedX;
                    movementSpawned.Add(movObj);
                    totalSpawned++;
                    break;
                case Moves.baixo:
                    movObj = Instantiate(botoes[2], spawner.transform.position, Quaternion.identity);
                    movObj.GetComponent<Rigidbody2D>().velocity = Vector2.left * speedX;
                    movementSpawned.Add(movObj);
                    totalSpawned++;
                    break;
                case Moves.tras:
                    movObj = Instantiate(botoes[3], spawner.transform.position, Quaternion.identity);
                    movObj.GetComponent<Rigidbody2D>().velocity = Vector2.left * speedX;
                    movementSpawned.Add(movObj);
                    totalSpawned++;
                    break;
                case Moves.frente:
                    movObj = Instantiate(botoes[4], spawner.transform.position, Quaternion.identity);
                    movObj.GetComponent<Rigidbody2D>().velocity = Vector2.left * speedX;
                    movementSpawned.Add(movObj);
                    totalSpawned++;
                    break;



            }

            // totalSpawned has just been incremented, so tempo[k] sets the gap before note k. For
            // example, after the first spawn totalSpawned is 1 and tempo[1] is read. The guard
            // stops after the last note and leaves spawnTime at its last value.
            if(totalSpawned < gameWaves.getRodada(waveNumber).qtde_notas)
            {
                spawnTime = gameWaves.getRodada(waveNumber).getTempo(totalSpawned);
            }
            // Removing the spawned move makes wave[0] the next note to spawn.
            wave.RemoveAt(0);
        }


    }

    /// <summary>
    /// A matching press is scored against the oldest live prompt. If no prompt is live, a match
    /// does nothing. A wrong press always plays the miss sound and resets the multiplier.
    /// </summary>
    private void validateCombo()
    {
        if (expectedMove == currentPlayerMove)
        {

            GameObject movToDestroy = null;
            if (movementSpawned.Count > 0)
            {
                movToDestroy = movementSpawned[0];
            }

            if (movToDestroy != null)
            {
                float distance = Vector3.Distance(movToDestroy.transform.position, wall.transform.position);

                // The perfect tier raises the multiplier before scoring. Starting from 0, a
                // perfect hit scores 50 × 0.5 = 25, and a following good hit scores 25 × 0.5 =
                // 12.5. Good and meh hits made after a reset score 0 until a perfect hit raises
                // the multiplier.
                if (distance < 0.5)
                {
                    comboMultiplier += 0.5f;
                    // sons[0] to sons[4] follow Moves order, so each move has its own hit sound.
                    // sons[5] is used for misses.
                    audioplayer.clip = sons[(int)expectedMove];
                    audioplayer.volume = 1f;
                    audioplayer.Play();
                    pontuacao += 50 * comboMultiplier;
                    animator.SetTrigger("awesomeTrigger");
                    txtMultiplier.text = pontuacao.ToString();
                }
                else if (distance < 1.5)
                {
                    
                    audioplayer.clip = sons[(int)expectedMove];
                    audioplayer.volume = 0.5f;
                    audioplayer.Play();
                    pontuacao += 25 * comboMultiplier;
                    animator.SetTrigger("goodTrigger");
                    txtMultiplier.text = pontuacao.ToString();
                }
                else
                {
                    pontuacao += 10 * comboMultiplier;
                    animator.SetTrigger("mehTrigger");
                    txtMultiplier.text = pontuacao.ToString();
                }

                verificaAcerto(expectedMove);

                changeSequence();
                // Removing the prompt from the list before Destroy keeps movementSpawned[0]
                // pointing at the next live prompt. The count rises so Update can see the wave
                // end.
                movementSpawned.Remove(movToDestroy);
                Destroy(movToDestroy);
                updateDestroyedMovements();
            }
        }
        else
        {
            audioplayer.clip = sons[5];
            audioplayer.volume = 0.5f;
            audioplayer.Play();

            // A miss drops the multiplier to 0, so later non-perfect hits score nothing.
            comboMultiplier = 0;
            animator.SetTrigger("badTrigger");
            txtMultiplier.text = pontuacao.ToString();
            if (movementSpawned.Count > 0)
            {
                changeSequence();
                GameObject movToDestroy = movementSpawned[0];
                movementSpawned.Remove(movToDestroy);
                Destroy(movToDestroy);
                updateDestroyedMovements();
            }
        }
    }
    /// <summary>
    /// Maps Moves to maos_enum by name, not by number, then fires the matching hands trigger. ERROR
    /// matches no case.
    /// </summary>
    private void verificaAcerto(Moves tipo_mao)
    {
        switch (tipo_mao)
        {
            case Moves.baixo:
                desabilitaOutros(maos_enum.baixo);
                maos.SetTrigger("maosbaixoTrigger");
                break;
            case Moves.cima:
                desabilitaOutros(maos_enum.cima);
                maos.SetTrigger("maoscimaTrigger");
                break;
            case Moves.frente:
                desabilitaOutros(maos_enum.frente);
                maos.SetTrigger("maosfrenteTrigger");
                break;
            case Moves.tras:
                desabilitaOutros(maos_enum.tras);
                maos.SetTrigger("maostrasTrigger");
                break;
            case Moves.soquinho:
                desabilitaOutros(maos_enum.soquinho);
                maos.SetTrigger("maosoquinhoTrigger");
                break;
        }
    }

    /// <summary>
    /// DetectaColisao calls this when an "Enemy"-tagged collider enters its trigger. It handles the
    /// event like a wrong press, except that the expected move advances even when no prompt is
    /// live.
    /// </summary>
    public void updateInfoDestroyed()
    {

        audioplayer.clip = sons[5];
        audioplayer.volume = 0.5f;
        audioplayer.Play();

        changeSequence();
        comboMultiplier = 0;
        animator.SetTrigger("badTrigger");
        txtMultiplier.text = pontuacao.ToString();
        if (movementSpawned.Count > 0)
        {
            GameObject movToDestroy = movementSpawned[0];
            movementSpawned.Remove(movToDestroy);
            Destroy(movToDestroy);
            updateDestroyedMovements();
        }
    }

    /// <summary>
    /// The most recent element name in lastKey sends each text node to the field it belongs to; for
    /// example, text inside a tempo element goes to addTempo. If the asset is absent, nothing is
    /// parsed and gameWaves is not created.
    /// </summary>
    void readXMLFile()
    {
        TextAsset xmlFile = Resources.Load("xmlgame_fase1") as TextAsset;

        if (xmlFile != null)
        {
            // The asset's bytes are decoded as ISO-8859-1 before parsing.
            string xml = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(xmlFile.bytes);
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            // With no resolver, references in the document to external resources are not fetched.
            reader.XmlResolver = null;

            Rodada rodada = ScriptableObject.CreateInstance<Rodada>();
            gameWaves = ScriptableObject.CreateInstance<GameWaves>();
            string lastKey = string.Empty;

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        lastKey = reader.Name;


                        // A fresh Rodada at each rodada start means the fields read up to its end
                        // element belong to that round.
                        if (reader.Name.CompareTo("rodada") == 0)
                        {
                            rodada = ScriptableObject.CreateInstance<Rodada>();
                        }

                        break;

                    case XmlNodeType.Text:


                        if (lastKey.CompareTo("rodadas") == 0)
                        {
                            // This count decides which wave Update treats as the last. int.Parse
                            // throws on non-numeric text.
                            gameWaves.qtde_rodadas = int.Parse(reader.Value.Normalize());

                        }

                        if (lastKey.CompareTo("id") == 0)
                        {

                            rodada.id = int.Parse(reader.Value.Normalize());
                        }

                        if (lastKey.CompareTo("qtde_notas") == 0)
                        {
                            rodada.qtde_notas = int.Parse(reader.Value.Normalize());
                        }

                        if (lastKey.CompareTo("nota") == 0)
                        {

                            rodada.addCumprimento(reader.Value.Normalize());
                        }

                        if (lastKey.CompareTo("tempo") == 0)
                        {

                            // tempo is read with a '.' decimal separator whatever the current culture.
                            rodada.addTempo(float.Parse(reader.Value.Normalize(), System.Globalization.CultureInfo.InvariantCulture));
                        }


                        break;

                    case XmlNodeType.EndElement:
                        if (reader.Name.CompareTo("rodada") == 0)
                        {
                            // Rounds are appended in file order, so getRodada(n) returns the n-th
                            // rodada element.
                            gameWaves.addRodada(rodada);
                        }
                        break;

                }
            }

            reader.Close();
        }
    }

    /// <summary>
    /// Pauses one second after a wave ends, then shows the panel; canContinue blocks the continue
    /// button until the panel is up.
    /// </summary>
    IEnumerator waitSeconds()
    {
        canContinue = false;
        yield return new WaitForSeconds(1f);
        // The state stays RUNNING until the one-second delay ends, so input is still read during
        // the pause.
        currentGameState = gameState.STOPPED;
        confirmPanel.SetActive(true);
        // The background music is turned down while musicas[0] plays over the panel.
        musica_fundo.volume = 0.05f;
        audioplayer.clip = musicas[0];
        audioplayer.volume = 0.5f;
        audioplayer.Play();
        canContinue = true;
    }

    /// <summary>
    /// Runs once after the final wave: two seconds later it mutes the background music and plays
    /// sons[6].
    /// </summary>
    IEnumerator waitSeconds2()
    {
        yield return new WaitForSeconds(2f);
        musica_fundo.volume = 0f;
        audioplayer.clip = sons[6];
        audioplayer.volume = 0.5f;
        audioplayer.Play();
    }

    /// <summary>
    /// Each frame runs in order: the opening panel gate, the final-wave check, the between-wave
    /// transition, then gameplay while RUNNING.
    /// </summary>
    private void Update()
    {
        
        if (firstTurn)
        {
            // While firstTurn holds, the state is forced to STOPPED every frame, so nothing spawns
            // or scores until "Down" is pressed.
            currentGameState = gameState.STOPPED;
            confirmPanel.SetActive(true);
            if (Input.GetButtonDown("Down"))
            {
                confirmPanel.SetActive(false);
                musica_fundo.volume = 1f;
                // Resetting input stops the same "Down" press from also counting as a baixo move
                // later in this frame.
                Input.ResetInputAxes();
                firstTurn = false;
                currentGameState = gameState.RUNNING;

            }
        }

        // Fires once on the last round, guarded by end. For example, with 3 rounds it fires when
        // waveNumber is 2 and all its notes are resolved.
        if (waveNumber >=  gameWaves.qtde_rodadas - 1 && !end && destroyedMoves >= gameWaves.getRodada(waveNumber).qtde_notas)
        {
            end = true;
            currentGameState = gameState.STOPPED;
            StartCoroutine(waitSeconds2());
        }

        if (waveNumber <  gameWaves.qtde_rodadas -1 && !firstTurn && destroyedMoves >= gameWaves.getRodada(waveNumber).qtde_notas)
        {
            firstTurn = false;

            // waveFinished stays true until the next wave loads, so the coroutine starts only once
            // per wave. "Down" is accepted only after the coroutine sets canContinue.
            if (!waveFinished)
            {
                waveFinished = true;
                newWave = false;
                StartCoroutine(waitSeconds());
            }

            else if (Input.GetButtonDown("Down") && canContinue)
            {
                confirmPanel.SetActive(false);
                musica_fundo.volume = 1f;
                Input.ResetInputAxes();

                newWave = true;
            }

            if(newWave)
            {
                movementSpawned.Clear();
                // Resetting destroyedMoves makes the end-of-wave condition false again next frame.
                destroyedMoves = 0;
                totalSpawned = 0;
                waveNumber++;
                setEnemyWave();
                waveSize = gameWaves.getRodada(waveNumber).qtde_notas;

                // Assumes the new round has at least one note.
                expectedMove = generatedMoves[0];

                txtCombo.text = "Wave: " + (waveNumber + 1);
                newWave = false;
                waveFinished = false;

                // The first prompt of a later wave waits a full spawnTime, carried over from the
                // previous round's last tempo, because firstMove is already false.
                timeAcc = 0f;

                currentGameState = gameState.RUNNING;
            }
        }

        if (currentGameState == gameState.RUNNING)
        {

            // timeAcc grows only while RUNNING, so time spent paused does not count toward the
            // spawn gap.
            timeAcc += Time.deltaTime;

            if (needSpawnMovement())
            {
                setEnemyMovement();
            }

            // Up, Down, Left, Right and Trigger map to cima, baixo, tras, frente and soquinho.
            // Each press in a frame is validated on its own.
            if (Input.GetButtonDown("Up"))
            {
                currentColor = Color.yellow;
                timesPressed += 1;
                currentPlayerMove = Moves.cima;
                validateCombo();
            }

            if (Input.GetButtonDown("Down"))
            {
                currentColor = Color.green;
                timesPressed += 1;
                currentPlayerMove = Moves.baixo;
                validateCombo();
            }

            if (Input.GetButtonDown("Left"))
            {
                currentColor = Color.blue;
                timesPressed += 1;
                currentPlayerMove = Moves.tras;
                validateCombo();
            }

            if (Input.GetButtonDown("Right"))
            {
                currentColor = Color.red;
                timesPressed += 1;
                currentPlayerMove = Moves.frente;
                validateCombo();
            }

            if (Input.GetButtonDown("Trigger"))
            {
                currentColor = Color.black;
                timesPressed += 1;
                currentPlayerMove = Moves.soquinho;
                validateCombo();
            }

            if (!maos.GetCurrentAnimatorStateInfo(0).IsName("mao_idle"))
            {
                // When a non-idle hands animation is 90% through, the idle hand object is shown
                // again.
                if (maos.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9)
                {
                    desabilitaOutros(maos_enum.idle);
                }
            }

            elapsedTime += Time.deltaTime;
        }
        
    }

    /// <summary>
    /// The lists must exist before readXMLFile and setEnemyWave, and gameWaves must be built before
    /// setEnemyWave reads it. Setting waveSize to the note count makes changeSequence start from
    /// index 0.
    /// </summary>
    void Start()
    {
        currentGameState = gameState.RUNNING;

        waveNumber = 0;

        wave = new List<Moves>();
        generatedMoves = new List<Moves>();

        movementSpawned = new List<GameObject>();

        readXMLFile();

        setEnemyWave();
        expectedMove = generatedMoves[0];

        

        waveSize = gameWaves.getRodada(waveNumber).qtde_notas;
        txtCombo.text = "Wave: " + (waveNumber + 1);
    }
}

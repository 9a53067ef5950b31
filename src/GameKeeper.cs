/*
 * Handles global keys each frame: F toggles fullscreen, Cancel quits, and M toggles the cursor.
 * Enemy destruction plays se01 and forwards EnemyDestroy to the Counter object. Player destruction
 * and game over play se02 and start Delay. Delay sends GameOver to the three generators and the
 * timer, shows the game-over text and, one second later, activates the scene controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameKeeper : MonoBehaviour
{
	public GameObject enemyGenerator_S;
	public GameObject enemyGenerator_M;
	public GameObject enemyGenerator_L;
	public GameObject playerPrefab;

	public GameObject gameOverText;

	/* シーンコントローラーを入れるオブジェクト */
	public GameObject sceneController;

	/* カウンターオブジェクトを入れるオブジェクト */
	public GameObject timer;
	public GameObject Counter;

	AudioSource audioSource;

	public AudioClip se01;
	public AudioClip se02;

	// Start is called before the first frame update
	void Start()
	{
		// The sound methods use audioSource without a null check, so this object needs an
		// AudioSource component.
		audioSource = GetComponent<AudioSource>();
	}

	void Update()
	{
		/* Fキーが押されたらフルスクリーン */
		if (Input.GetKeyDown("f"))
		{
			/* フルスクリーンならウインドウモード、
* ウインドウモードならフルスクリーン */
			Screen.fullScreen = !Screen.fullScreen;
		}

		/* ESCAPEキーが押されたらゲーム終了 */
		if (Input.GetButtonDown("Cancel"))
		{
			GameQuit();
		}

		/* mキーでマウスカーソルの表示のオンオフを切り替える */
		if (Input.GetKeyDown("m"))
		{
			if (Cursor.visible == true)
			{
				/* マウスカーソルを非表示にする */
				Cursor.visible = false;
			}
			else
			{
				/* 非表示から表示にする */
				Cursor.visible = true;
			}
		}
	}

	/* 敵を撃破したとき */
	void EnemyDestroy()
	{
		audioSource.PlayOneShot(se01);

		/* Counterオブジェクトにメッセージを送る */
		Counter.SendMessage("EnemyDestroy");

	}

	/* プレイヤーが撃破された時に呼ばれる */
	void PlayerDestroy()
	{
		/* 効果音 */
		audioSource.PlayOneShot(se02);
		StartCoroutine(Delay());
	}

	/* ゲームオーバー時に呼ばれる */
	void GameOver()
	{
		/* プレイヤー機のオブジェクトにメッセージを送る */
		if (playerPrefab != null)
		{
			// Only the player reference is null-checked, because GameOver may run after the player
			// object is gone.
			playerPrefab.SendMessage("GameOver");
		}
		audioSource.PlayOneShot(se02);

		StartCoroutine(Delay());
	}

	void GameQuit()
	{
		/* ゲームを終了させる */
		Application.Quit();
	}

	/*ーーーーー コルーチン処理 ーーーーー*/
	IEnumerator Delay()
	{

		/* EnemyGeneratorにメッセージを送る */
		enemyGenerator_S.SendMessage("GameOver");
		enemyGenerator_M.SendMessage("GameOver");
		enemyGenerator_L.SendMessage("GameOver");

		/* timerにメッセージを送る */
		timer.SendMessage("GameOver");

		/* GAMEOVERのテキストを表示 */
		gameOverText.gameObject.SetActive(true);

		// WaitForSeconds uses scaled time, so a zero Time.timeScale would hold the scene
		// controller back.
		yield return new WaitForSeconds(1.0f);

		sceneController.gameObject.SetActive(true);

	}

}
